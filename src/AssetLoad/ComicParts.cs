/*
 * Maps a comic id to its asset file; for example, id 7 loads "comic-7".
 */
namespace AssetLoad
{
	public class ComicParts : PartsLoader
	{
		
		private string assetId;

		public ComicParts(int id)
		{
			this.assetId = id.ToString();
		}

		public override string FileName
		{
			get
			{
				return "comic-" + this.assetId;
			}
		}
	}
}
