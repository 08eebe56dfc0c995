/*******************************************
 * アイコンのUIクラス.
 ******************************************/

namespace MiniMissionEngine
{
    using System.Collections.Generic;
    using UnityEngine;

	/// <summary>
	/// アイコンパーツのクラス.
	/// </summary>
	public class IconUI : MonoBehaviour
	{
		/// <summary>
		/// Maps string keys to atlas sprites. MiniMissionParts looks up each mission's category and
		/// period strings here, plus the DetailOpen and DetailClose keys. The map stays empty until
		/// ListInit runs.
		/// </summary>
		private Dictionary<string, Sprite> iconList = new Dictionary<string, Sprite>();	// アイコン.

		/// <summary>
		/// アイコンのリスト化.
		/// </summary>
		public void ListInit()
		{
			// Every sprite comes from the atlas that MiniMissionLoadAction assigns just before
			// calling ListInit, so this method must not run before Atlas is set. Entries are
			// written through the indexer, so a second call overwrites keys instead of throwing on
			// duplicates.
			this.iconList["Reinforce"] = Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.Atlas.FindSprite("icon_minimission_enhance");
			this.iconList["Gacha"] = Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.Atlas.FindSprite("icon_minimission_gacha");
			this.iconList["Home"] = Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.Atlas.FindSprite("icon_minimission_home");
			this.iconList["Hunt"] = Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.Atlas.FindSprite("icon_minimission_mission");
			this.iconList["Evolve"] = Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.Atlas.FindSprite("icon_minimission_modify");
			this.iconList["Deck"] = Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.Atlas.FindSprite("icon_minimission_party");
			this.iconList["Quest"] = Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.Atlas.FindSprite("icon_minimission_quest");
			this.iconList["Repair"] = Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.Atlas.FindSprite("icon_minimission_repair");
			this.iconList["Supply"] = Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.Atlas.FindSprite("icon_minimission_supply");
			this.iconList["Pray"] = Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.Atlas.FindSprite("icon_minimission_pray");
			// The keys must match the strings in the mission data exactly, because the default
			// dictionary comparison used by Load is case-sensitive.
			this.iconList["Daily"] = Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.Atlas.FindSprite("icon_daily");
			// DetailClose and DetailOpen are read by MiniMissionParts.SetActive to swap the open
			// and close button sprite when each slide ends.
			this.iconList["DetailClose"] = Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.Atlas.FindSprite("icon_detail_close");
			this.iconList["DetailOpen"] = Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.Atlas.FindSprite("icon_detail_open");
			this.iconList["Limited"] = Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.Atlas.FindSprite("icon_limited");
			this.iconList["Monthly"] = Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.Atlas.FindSprite("icon_monthly");
			this.iconList["Weekly"] = Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.Atlas.FindSprite("icon_weekly");
			this.iconList["MultiQuest"] = Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.Atlas.FindSprite("icon_minimission_multi");
			this.iconList["Etc"] = Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.Atlas.FindSprite("icon_minimission_etc");
			this.iconList["Guild"] = Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.Atlas.FindSprite("icon_minimission_guild");
			this.iconList["Pvp"] = Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.Atlas.FindSprite("icon_minimission_pvp");
			this.iconList["Review"] = Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.Atlas.FindSprite("icon_minimission_review");
		}

		/// <summary>
		/// アイコンを探す.
		/// </summary>
		public Sprite Load(string id)
		{
			// An id with no entry yields null rather than throwing, and so does every lookup made
			// after Clear. This leaves the caller's widget without a sprite.
			if (this.iconList.ContainsKey(id)) {
				return this.iconList[id];
			}
			return null;
		}

		/// <summary>
		/// クリア.
		/// </summary>
		public void Clear()
		{
			// MiniMissionStandbyAction calls this before unloading the atlas, so the next ListInit
			// rebuilds the map from the freshly loaded atlas.
			this.iconList.Clear();
		}
	}
}
