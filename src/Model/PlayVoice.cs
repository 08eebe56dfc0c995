/*
 * Serializable record of a category, voice asset and voice ids, and a bgm_volume_down flag.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class PlayVoice
	{
		public string category;

		public int voice_asset_id;

		public int voice_id;

		public bool bgm_volume_down;
	}
}
