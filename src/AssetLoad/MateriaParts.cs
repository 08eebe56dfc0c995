/*
 * Points the loader at the single fixed "materia" bundle, whose background asset name is
 * Background.
 */
namespace AssetLoad
{
	/// <summary>
	/// 素材画面のロード
	/// </summary>
	public class MateriaParts : PartsLoader
	{
		/// <summary>背景</summary>
		public const string Background = "bg_material_top";

		public MateriaParts()
		{
		}

		public override string FileName
		{
			get { return "materia"; }
		}
	}
}
