/*
 * Builds the bundle name for one material icon from its id: id 5 gives "materia-icon-5".
 */
namespace AssetLoad
{
	/// <summary>
	/// 素材アイコンのロード
	/// 引数は ident
	/// </summary>
	public class MateriaIconParts : PartsLoader
	{
		public const string Icon = "icon";
		private string assetId;

		public MateriaIconParts(int id)
		{
			assetId = id.ToString();
		}

		public override string FileName
		{
			get { return "materia-icon-" + assetId; }
		}
	}
}
