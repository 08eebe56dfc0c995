/*
 * Serializable shop record: id, name, background and texture names, BGM id, and secret and diamond
 * flags.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class Shop
	{
		public int id;

		public string name;

		public string background_name;

		public int bgm_id;

		public bool secret;

		public bool diamond;

		public string texture_name;
	}
}
