/*
 * Serializable record of a character id, a texture name and a voice id.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class MaterialTopCharacter
	{
		public int character_id;

		public string texture_name;

		public int voice_id;
	}
}
