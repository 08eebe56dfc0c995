/*
 * Keeps the signed-in user's state in static fields for use across scenes. Most values live in
 * NotificationObject fields, each paired with a lowercase property that reads and writes its
 * Value. SetMyData copies a server MyData into these, into plain static properties and into other
 * global settings, and SetLoginData fills the tutorial popup flags. Item counts and records are
 * cached in dictionaries that ItemQuantity reads, but four item ids are answered from the currency
 * values instead. CacheClaer empties both dictionaries.
 */
using System.Collections.Generic;
using UnityEngine;
using Model;
using HomeEngine;
using Nordatro;
using Global.Asset;
using LogChatEngine;


namespace Menu
{
/// <summary>
/// ユーザマネージャ.
/// ユーザの各種データを扱う.
/// </summary>
public static class UserManager
{
		public static int tmpMp = 0;
		/// <summary>
		/// Set only through the Guild property; SetMyData writes the guild id into GameData, not
		/// into this field.
		/// </summary>
		static Model.Guild guild = null;

		//JobTextureIdは冒険者の3DModeのJOBテクスチャ名の時のみ使用する
		static int jobTextureId = 0;
		public static int JobTextureId { get { return jobTextureId; } }
		static string guildScenarioId;
		public static string GuildScenarioId {
			get { return guildScenarioId; }
			set { guildScenarioId = value; }
		}
		public static Model.Guild Guild {
			get { return guild; }
			set { guild = value; }
		}
		/// <summary>
		/// These flags are held until a caller changes them; nothing in this class sets them.
		/// </summary>
		static bool isStoryReturn = false;
		static bool isGuildReturn = false;

		/// <summary> チュートリアルポップアップ判定フラグ.</summary>
		static Dictionary<string, bool> popupTutorialFlags = new Dictionary<string, bool>();
		/// <summary> チュートリアルポップアップ判定フラグ取得.</summary>
		public static bool GetPopupTutorialFlag(string key)
		{
				// A key that was never set, for example before SetLoginData has run, reads as
				// false.
				if (popupTutorialFlags.ContainsKey(key))
				{
						return popupTutorialFlags[key];
				}
				return false;   //Key以外見つからなければ表示抑止
		}
		/// <summary> チュートリアルポップアップ判定フラグ設定.</summary>
		public static void SetPopupTutorialFlag(string key, bool value)
		{
				// Adds the key or overwrites its earlier value.
				popupTutorialFlags[key] = value;
		}

		public static bool IsStoryReturn {
			get { return isStoryReturn; }
			set { isStoryReturn = value; }
		}
		public static bool IsGuildReturn {
			get { return isGuildReturn; }
			set { isGuildReturn = value; }
		}

		static int currentChapterId = 0;
		public static int CurrentChapterId {
			get { return currentChapterId; }
			set { currentChapterId = value; }
		}

		static int currentPartId = 0;
		public static int CurrentPartId {
			get { return currentPartId; }
			set { currentPartId = value; }
		}

		/// <summary>
		/// Clears the prologue and epilogue of an earlier quest, so a battle that has no scenario
		/// (multi battle) neither starts nor ends in the Utage scene.
		/// </summary>
		public static void ScenarioReset()
		{
			MenuManager.scenarioType = ScenarioType.None;
			MenuManager.prologueId = null;
			MenuManager.epilogueId = null;
		}



		/// <summary>ユーザID通知.</summary>
		public static NotificationObject<int> UserId = new NotificationObject<int>();
		/// <summary>ユーザ名通知.</summary>
		public static NotificationObject<string> PlayerName = new NotificationObject<string>();
		/// <summary> EXPレート通知.</summary>
		public static NotificationObject<float> ExpRate = new NotificationObject<float>();
		/// <summary> レベル通知.</summary>
		public static NotificationObject<int> Rank = new NotificationObject<int>();
		/// <summary> mp現量通知.</summary>
		public static NotificationObject<int> Mp = new NotificationObject<int>();
		/// <summary> mp最大量通知.</summary>
		public static NotificationObject<int> MaxMp = new NotificationObject<int>();
		/// <summary> ダイヤ通知.</summary>
		public static NotificationObject<int> Diamond = new NotificationObject<int>();
		/// <summary> ルビー通知.</summary>
		public static NotificationObject<int> Ruby = new NotificationObject<int>();
		/// <summary> エメラルド通知.</summary>
		public static NotificationObject<int> Emerald = new NotificationObject<int>();
		/// <summary> メダル通知.</summary>
		public static NotificationObject<int> Medal = new NotificationObject<int>();
		/// <summary> プラチナ通知.</summary>
		public static NotificationObject<int> Platinum = new NotificationObject<int>();
		/// <summary> 名声通知.</summary>
		public static NotificationObject<long> Fame = new NotificationObject<long>();
		/// <summary> 称号通知.</summary>
		public static NotificationObject<string> Title = new NotificationObject<string>();
		/// <summary> 称号説明文通知.</summary>
		public static NotificationObject<string> TitleDescription = new NotificationObject<string>();
		/// <summary> 狩猟完了フラグ通知.</summary>
		public static NotificationObject<bool> HuntingFinished = new NotificationObject<bool>();
		/// <summary> 称号ID通知.</summary>
		public static NotificationObject<int> TitleId = new NotificationObject<int>();
		/// <summary> 未読トピックフラグ通知.</summary>
		public static NotificationObject<bool> UnreadTopics = new NotificationObject<bool>();
		/// <summary> 背景色通知.</summary>
		public static NotificationObject<Color> BgColor = new NotificationObject<Color>();

		/// <summary>
		/// Seconds each held event item stays shown before the next (guild room, event quest). No
		/// source gives the value; 3 is a placeholder.
		/// </summary>
		public const float ItemSwitchInterval = 3f;

		/// <summary> アイテム所有数.</summary>
		private static Dictionary<int, int> itemList = new Dictionary<int, int>();
		/// <summary> 所有アイテムのレコード.</summary>
		private static Dictionary<int, UserItem> userItemList = new Dictionary<int, UserItem>();

		/// <summary> ユーザID.</summary>
		public static int userId {
			// Each lowercase property from here on forwards to the Value of its
			// NotificationObject, so setting mp and setting Mp.Value have the same effect.
			get { return UserId.Value; }
			set { UserId.Value = value; }
		}
		/// <summary> ユーザ名.</summary>
		public static string playerName {
			get { return PlayerName.Value; }
			set { PlayerName.Value = value; }
		}
		/// <summary> EXPレート.</summary>
		public static float expRate {
			get { return ExpRate.Value; }
			set { ExpRate.Value = value; }
		}
		/// <summary> レベル.</summary>
		public static int rank {
			get { return Rank.Value; }
			set { Rank.Value = value; }
		}
		/// <summary> mp現量.</summary>
		public static int mp {
			get { return Mp.Value; }
			set { Mp.Value = value; }
		}
		/// <summary> mp最大量.</summary>
		public static int maxMP {
			get { return MaxMp.Value; }
			set { MaxMp.Value = value; }
		}
		/// <summary> ダイヤ.</summary>
		public static int diamond {
			get { return Diamond.Value; }
			set { Diamond.Value = value; }
		}
		/// <summary> ルビー.</summary>
		public static int ruby {
			get { return Ruby.Value; }
			set { Ruby.Value = value; }
		}
		/// <summary> エメラルド.</summary>
		public static int emerald {
			get { return Emerald.Value; }
			set { Emerald.Value = value; }
		}
		/// <summary> メダル.</summary>
		public static int medal {
			get { return Medal.Value; }
			set { Medal.Value = value; }
		}
		/// <summary> プラチナ.</summary>
		public static int platinum {
			get { return Platinum.Value; }
			set { Platinum.Value = value; }
		}
		/// <summary> 名声.</summary>
		public static long fame {
			get { return Fame.Value; }
			set { Fame.Value = value; }
		}
		/// <summary> 称号.</summary>
		public static string title {
			get { return Title.Value; }
			set { Title.Value = value; }
		}
		/// <summary> 称号説明文.</summary>
		public static string titleDescription {
			get { return TitleDescription.Value; }
			set { TitleDescription.Value = value; }
		}
		/// <summary> 称号ID.</summary>
		public static int titleId {
			get { return TitleId.Value; }
			set { TitleId.Value = value; }
		}
		/// <summary> 未読トピックフラグ.</summary>
		public static bool unreadTopics {
			get { return UnreadTopics.Value; }
			set { UnreadTopics.Value = value; }
		}
		/// <summary> 背景色.</summary>
		public static Color bgColor {
			get { return BgColor.Value; }
			set { BgColor.Value = value; }
		}

		/// <summary>ホームBGM ID取得.</summary>
		public static int homeBgmId { get; private set; }
		/// <summary>ホーム背景ID取得.</summary>
		public static int homebaseId { get; private set; }
		/// <summary>MP回復時間取得.</summary>
		public static int mpRecoveryUnitTime { get; set; }
		/// <summary>次回MP回復時間取得.</summary>
		public static int nextMpRecoveryTime { get; set; }
		/// <summary>イベントクエスト開放取得.</summary>
		public static bool EnableEventQuest { get; private set; }
		/// <summary>マルチクエスト開放取得.</summary>
		public static bool EnableMultiQuest { get; private set; }
		/// <summary>PvPイベント中フラグ取得.</summary>
		public static bool InPvPEvent { get; private set; }
		/// <summary> エリア限定イベント中（ホーム画面特設ベース状態）フラグ.</summary>
		public static bool EventOpen { get; set; }

		/// <summary>
		/// ユーザ更新
		/// </summary>
		public static void SetMyData(MyData mydata)
		{
				//通知に設定
				UserId.Value				= mydata.id;
				// The first group updates the NotificationObject values. mydata.title and
				// mydata.current_area must be present, because their members are read directly.
				Mp.Value 						= mydata.mp;
				MaxMp.Value 				= mydata.max_mp;
				Rank.Value 					= mydata.rank;
				Diamond.Value 			= mydata.diamond_amount;
				Ruby.Value 					= mydata.ruby_amount;
				PlayerName.Value 		= mydata.name;
				Title.Value 				= mydata.title.name;
				TitleId.Value 			= mydata.title.id;
				TitleDescription.Value = mydata.title.description;
				Emerald.Value 			= mydata.emerald_amount;
				Medal.Value 				= mydata.medal_amount;
				Platinum.Value 			= mydata.platinum_amount;
				Fame.Value 					= mydata.score;
				ExpRate.Value				= (float)mydata.exp_rate;
				HuntingFinished.Value = mydata.hunting_finished;
				UnreadTopics.Value 		= mydata.has_unread_topics;
				BgColor.Value					= mydata.current_area.color_code.ToColor32();

				// A home_bgm_id of 0 or below falls back to 1002, while a value of 5 stays 5.
				homeBgmId								= mydata.home_bgm_id > 0 ? mydata.home_bgm_id: 1002;
				homebaseId							= mydata.home_background_id;
				mpRecoveryUnitTime			= mydata.mp_recovery_unit_time;
				nextMpRecoveryTime			= mydata.next_mp_recovery_time;
				EnableEventQuest				= mydata.enable_event_quest;
				EnableMultiQuest				= mydata.enable_multi_quest;
				InPvPEvent							= mydata.in_pvp_event;
				EventOpen								= mydata.exists_limited_area;
				jobTextureId						= mydata.job_texture_id;
				// A user with no guild gets GuildID 0.
				GameData.GuildID				= mydata.guild != null ? mydata.guild.id : 0;
				Nordatro.GameData.ShowResetMarathon = mydata.account_resettable;
				Nordatro.GameData.BattleArea				= mydata.battle_area_id;
				GameData.SetAssistantUserWeapon(mydata.leader_user_weapon);
				// The pvp open flag and the time left go to AreaBattleData.UpdateTimer on every
				// MyData update.
				AreaBattle.AreaBattleData.UpdateTimer(mydata.pvp_open, mydata.pvp_time_left);

				ChatManager.TryAction((ChatManager chat) => {
						chat.ManualReloadInterval = mydata.chat_reload_interval;
				});

				// お知らせ通知
				if (!mydata.notifications.IsNullOrEmpty())
				{
						// Each notification is handed to Nordatro.Notification.Add in array order.
						foreach (var notification in mydata.notifications)
						{
								Nordatro.Notification.Add(notification);
						}
				}
		}

		/// <summary>
		/// TutorialFlag情報 更新
		/// </summary>
		public static void SetLoginData(LoginResult login)
		{
				// GetPopupTutorialFlag must be asked with these exact key strings; a key spelled
				// any other way reads as false.
				SetPopupTutorialFlag("tutorial_popup_chat", login.tutorial_popup_chat);
				SetPopupTutorialFlag("tutorial_popup_deck", login.tutorial_popup_deck);
				SetPopupTutorialFlag("tutorial_popup_gacha", login.tutorial_popup_gacha);
				SetPopupTutorialFlag("tutorial_popup_item", login.tutorial_popup_item);
				SetPopupTutorialFlag("tutorial_popup_link", login.tutorial_popup_link);
				SetPopupTutorialFlag("tutorial_popup_login_bonus", login.tutorial_popup_login_bonus);
				SetPopupTutorialFlag("tutorial_popup_multi", login.tutorial_popup_multi);
				SetPopupTutorialFlag("tutorial_popup_reinforce", login.tutorial_popup_reinforce);
				SetPopupTutorialFlag("tutorial_popup_repair", login.tutorial_popup_repair);
				SetPopupTutorialFlag("tutorial_popup_serial", login.tutorial_popup_serial);
				SetPopupTutorialFlag("tutorial_popup_supply", login.tutorial_popup_supply);
				SetPopupTutorialFlag("tutorial_popup_guild", login.tutorial_popup_guild);
				SetPopupTutorialFlag("tutorial_popup_pvp", login.tutorial_popup_pvp);
				// The comic URL from the login result is stored in the external link settings.
				MakenConfig.ExternalLink.Comic = login.comic_url;

		}

		/// <summary>
		/// ユーザ所有アイテム取得
		/// </summary>
		/// <returns>
		/// ユーザ所有アイテムリスト
		/// </returns>
		public static Dictionary<int,int> GetItemList()
		{
				// Returns the live dictionary, not a copy, so changes made by a caller alter the
				// cache that ItemQuantity reads.
				return itemList;
		}

		/// <summary>
		/// ユーザ所有アイテム情報更新
		/// </summary>
		/// <param name="itemId">商品ID</param>
		/// <param name="quantity">商品の所有数</param>
		public static void SetItem(int itemId, int quantity)
		{
				// Overwrites any earlier count. A count stored here for ids 2000 to 2003 is not
				// what ItemQuantity returns for those ids.
				itemList[itemId] = quantity;
		}

		/// <summary>
		/// ユーザ所有アイテムのレコード更新
		/// </summary>
		/// <param name="itemId">商品ID</param>
		/// <param name="userItem">所有アイテムのレコード</param>
		public static void SetItem(int itemId, UserItem userItem)
		{
				// Keyed by item id; a later record for the same id replaces the earlier one.
				userItemList[itemId] = userItem;
		}

		/// <summary>
		/// MP比率取得
		/// </summary>
		public static float MpRate {
				// Float division of the current MP by the maximum: mp 30 and maxMP 120 give 0.25.
				// With maxMP 0 the result is Infinity or NaN rather than an exception.
				get { return (float)mp / (float)maxMP; }
		}
		/// <summary>
		/// MP表示文字列取得取得
		///  ※各リソースを切り替えたあとなら、この関数を呼ぶだけでOK
		/// </summary>
		/// <returns>MP表示文字列</returns>
		public static string MpString {
				get {
						// With mp 30 and maxMP 120 this gives "30/120".
						string current = mp.ToString();
						string max = maxMP.ToString();
						return current + "/" + max;
				}
		}
		/// <summary>
		/// 汎用的に使えるユーザー所有アイテムの取得メソッド.
		/// 子系統でアイテムを参照する時はこのメソッドを使ってください.
		///
		/// アイテムリストのキャッシュにないアイテムの場合は
		/// 0 を登録して返します.
		/// </summary>
		/// <returns>The item quantity.</returns>
		public static int ItemQuantity(int itemId)
		{
				//なかったら生成する
				if(!itemList.ContainsKey(itemId))
				{
						// The 0 entry is added even for the four currency ids below. Asking for an
						// unknown id such as 42 adds an entry of 0 for 42 and returns 0.
						itemList[itemId] = 0;
				}

				// Ids 2000 to 2003 are answered from the ruby, emerald, medal and diamond values,
				// not from itemList.
				switch (itemId)
				{
				case 2000: return ruby;
				case 2001: return emerald;
				case 2002: return medal;
				case 2003: return diamond;
				default:   return itemList[itemId];
				}
		}

		/// <summary>
		/// アイテムキャッシュのクリア
		/// </summary>
		public static void CacheClaer()
		{
				// Only the two item dictionaries are emptied and the currency values stay, so
				// ItemQuantity(2000) still returns ruby afterwards.
				itemList.Clear();
				userItemList.Clear();
		}
}
}
