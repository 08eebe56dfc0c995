using System;

namespace Model
{
	/// <summary>
	/// Serializable banner holding an image URL and a link_to string.
	/// </summary>
	[Serializable]
	public class Banner
	{
		public string image_url;
		public string link_to;
	}
}
