/*
 * Read-only pair of a banner texture and its link string, both set once by the constructor.
 */
using Nordatro;
using NodeCanvas;
using NodeCanvas.Actions;
using Menu;
using UnityEngine;

namespace HomeEngine
{
	public class Banner
	{
		public Banner(Texture2D image, string link)
		{
			this.image = image;
			this.link = link;
		}

		private Texture2D	image;
		
		private string		link;
		
		public Texture2D	Image { get { return image; } }
		public string		Link { get { return link; } }
	}
}
