/*
 * Serializable ApiResponse subclass with cover image, BGM and voice ids, a show_read_later flag
 * and the scenario pages.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class ScenarioPageList : ApiResponse
	{
		public int cover_image_id;

		public int cover_bgm_id;

		public int cover_voice_asset_id;

		public int cover_voice_id;

		public bool show_read_later;

		public ScenarioPage[] scenario_pages;
	}
}
