/*
 * Serializable entry holding an image URL, text, link target, time string and is_new flag.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class Information
	{
		public string image_url;

		public string text;

		public string link_to;

		public string time;

		public bool is_new;
	}
}
