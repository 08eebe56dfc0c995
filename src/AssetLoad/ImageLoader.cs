/*
 * Asset loader whose file name is supplied by the caller at construction.
 */
using Asset;

namespace AssetLoad
{
	public class ImageLoader : PartsLoader
	{
		
		private string fileName;

		public ImageLoader(string name)
		{
			this.fileName = name;
		}

		public override string FileName
		{
			get
			{
				return this.fileName;
			}
		}
	}
}
