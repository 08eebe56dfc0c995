/*
 * Plays a random voice line for a menu event. The constants name the categories, and Play filters
 * the master voice list by category and hands one random match to the sound controller.
 */
using UnityEngine;
using System.Linq;

namespace Nordatro
{
	public static class MenuVoice
	{
		public const string MENU_UNDER_SHOP = "menu_undershop";
		public const string MENU_REMODEL = "menu_remodel";
		public const string MENU_REINFORCE = "menu_reinforce";
		public const string MENU_OPTION = "menu_option";
		public const string MENU_SHOP_PORTAL = "menu_shop_portal";
		public const string MENU_GACHA = "menu_gacha";
		public const string MENU_GACHA_PLAN = "menu_gacha_plan";
		public const string MENU_SPELL = "menu_spell";
		public const string MENU_REPAIR = "menu_repair";
		public const string MENU_SUPPLY = "menu_supply";
		public const string MENU_VOTE = "menu_vote";
		public const string MENU_LOGIN_BONUS = "menu_login_bonus";
		public const string MOCHI_COPTOR = "mochi_coptor";
		public const string FAST_REPAIR = "fast_repair";
		public const string FULL_REPAIR = "full_repair";
		public const string MISSION_RETURN = "mission_return";
		public const string WEAPON_DESCRIPTION = "weapon_description";
		public const string UNDER_SHOP_TRADE = "under_shop_trade";

		public static ISoundPlayer Play(string type)
		{
			Debug.LogFormat("[MenuVoice] {0}", type);

			var voices = MasterData.PlayVoices;
			// Returns null when the master list is null or empty or no entry has the requested
			// category, so callers must check the result.
			if (!voices.IsNullOrEmpty())
			{
				var targets = voices.Where(v => v.category == type);
				var count = targets.Count();
				if (0 < count)
				{
					// Random.Range with int arguments excludes the upper bound, so with count 3
					// the index is 0, 1 or 2.
					var voice = targets.ElementAt(Random.Range(0, count));
					return SoundController.PlaySystemVoice(voice.voice_asset_id, voice.voice_id, voice.bgm_volume_down, null);
				}
			}
			return null;
		}
	}
}
