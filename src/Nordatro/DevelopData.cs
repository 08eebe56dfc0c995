using System.IO;

namespace Nordatro
{
	/// <summary>
	/// 開発データ
	/// </summary>
	/// <remarks>
	/// ゲーム開始時不整合が起こっていないかチェックするデータ
	/// </remarks>
	public class DevelopData : SaveData<DevelopData>
	{
		/// <summary>
		/// 開発データファイル
		/// </summary>
		public const string FileName = "develop.dat";

		/// <summary>
		/// 開発データファイル格納場所
		/// </summary>
		private static string _file = Path.Combine( MakenUtil.persistentDataPath, FileName );
		/// <summary>
		/// Holds no keys of its own; it only gives the base class its file.
		/// </summary>
		protected override string FilePath { get { return _file; } }
	}
}
