/*
 * Keeps a UUID and a user code as strings in a data file under the persistent data path, each read
 * and written through the shared Instance under one fixed key.
 */
using System.IO;

namespace Nordatro
{
	/// <summary>
	/// カスタム個人データ
	/// </summary>
	public class PersonalData : SaveData<PersonalData>
	{
		/// <summary>
		/// 個人データファイル格納場所
		/// </summary>
		public static string LoadFile = Path.Combine( MakenUtil.persistentDataPath, "personal.dat" );

		protected override string FilePath { get { return LoadFile; } }
		protected override string PassKey { get { return "PASSKEY_PLACEHOLDER_32_CHARS_XXX"; } }
		protected override bool SettingCash { get { return false; } }


		/// <summary>
		/// UUID
		/// </summary>
		public static string UUID
		{
			// Getter and setter share one key, so the getter returns what the setter last stored.
			get{ return Instance.Load<string>( "h97wdK5IOfq0" ); }
			set{ Instance.Save( "h97wdK5IOfq0", value ); }
		}

		/// <summary>
		/// ユーザーコード
		/// </summary>
		public static string UserCode
		{
			get{ return Instance.Load<string>( "FZGbGfBnOSmv" ); }
			set{ Instance.Save( "FZGbGfBnOSmv", value ); }
		}
	}
}
