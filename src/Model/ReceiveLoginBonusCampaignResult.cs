/*
 * Serializable ApiResponse subclass carrying a sheet id, a day, a has_gift flag, voice asset and
 * voice ids, and per-day content positions.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class ReceiveLoginBonusCampaignResult : ApiResponse
	{
		public int login_bonus_campaign_sheet_id;

		public int day;

		public bool has_gift;

		public int voice_asset_id;

		public int voice_id;

		public LoginBonusCampaignContent[] login_bonus_campaign_contents;
	}
}
