using System;

namespace Model
{
	/// <summary>
	/// Serializable response describing the player for the home screen. It holds profile and rank,
	/// MP and its recovery timing, currency amounts, and feature and state flags. It also includes
	/// chat, PvP and master-data settings, banners, the current area, title, leader weapon, guild,
	/// champion and notifications.
	/// </summary>
	[Serializable]
	public class MyData : ApiResponse
	{
		public int id;
		public string name;
		public int mp;
		public int max_mp;
		public int rank;
		public int exp;
		public string title_name;
		public int title_id;
		public int leader_weapon_id;
		public int job_texture_id;
		/// <summary>
		/// Currency amounts for diamond, ruby, emerald, medal and platinum, each an int.
		/// </summary>
		public int diamond_amount;
		public int ruby_amount;
		public int emerald_amount;
		public int medal_amount;
		public int platinum_amount;
		public bool has_gift;
		public bool hunting_finished;
		public string code;
		/// <summary>
		/// exp_rate is a double, unlike the int exp before it.
		/// </summary>
		public double exp_rate;
		public bool login_bonus_received;
		public string login_bonus_time_zone;
		public bool has_unread_topics;
		public int leader_touch_count;
		/// <summary>
		/// mp_recovery_unit_time and next_mp_recovery_time are ints that go with mp and max_mp.
		/// </summary>
		public int mp_recovery_unit_time;
		public int next_mp_recovery_time;
		public bool has_cleared_mini_mission;
		public bool enable_event_quest;
		public bool enable_multi_quest;
		public bool account_resettable;
		/// <summary>
		/// master_data_version is an int with the same name as the field on MasterDataSet.
		/// </summary>
		public int master_data_version;
		public int normal_area_id;
		public int home_background_id;
		public int home_bgm_id;
		public bool show_secret_shop;
		public bool exists_limited_area;
		public int chat_reload_interval;
		public int battle_area_id;
		/// <summary>
		/// pvp_open, pvp_time_left, pvp_class and the long score describe PvP state.
		/// </summary>
		public bool pvp_open;
		public int pvp_time_left;
		public string pvp_class;
		public long score;

		public string scenario_sheet_name;
		public int decoration_texture_id;
		public bool in_pvp_event;
		public bool has_unreceived_daily_login_bonus;
		/// <summary>
		/// Login bonus campaigns not yet received; the home screen claims them in one call.
		/// </summary>
		public int[] unreceived_login_bonus_campaign_ids;
		/// <summary>
		/// The server asks the home screen to show the news list once.
		/// </summary>
		public bool show_information;
		public int lottery_topic_id;

		/// <summary>
		/// One banner and a scroll_banners array are separate fields.
		/// </summary>
		public Banner banner;
		public Banner[] scroll_banners;
		public Area current_area;
		public Title title;
		public UserWeapon leader_user_weapon;
		public Guild guild;

		/// <summary>
		/// The current champion uses the Champion type from ChampionList.
		/// </summary>
		public Champion current_champion;
		public Notification[] notifications;
	}
}
