/*
 * Builds the bundle name for one large material icon from its id: id 12 gives "materia-large-12".
 */
namespace AssetLoad
{
	/// <summary>
	/// 素材アイコン(大)のロード
	/// </summary>
	public class MateriaLargeParts : PartsLoader
	{
		public const string Icon = "large";
		private string assetId;

		public MateriaLargeParts(int id)
		{
			assetId = id.ToString();
		}

		public override string FileName
		{
			get { return "materia-large-" + assetId; }
		}
	}
}
