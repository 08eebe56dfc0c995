using System;

namespace Model
{
	/// <summary>
	/// Battle setup reply. The reload intervals and recovery times come from the server, not client
	/// constants.
	/// </summary>
	[Serializable]
	public class BattleSession : ApiResponse
	{
		public int id;
		public double active_brave_recovery_time;
		public double standby_brave_recovery_time;
		public double sapphire_rate;
		public int cheered_users_reload_interval;
		public int multi_battle_damages_reload_interval;
		public int room_status_reload_interval;
		public int lp_decrement_time;
		public bool enable_overdrive;
		public int initial_blaze_gauge;
		public bool boosted;
		public int boost_background_id;
		public int boost_bgm_id;

		public UserDeck user_deck;
		public Quest quest;
		public Weapon drop_weapon;
		public User[] room_members;
		public HitRate[] hit_rates;
		/// <summary>
		/// Items in effect in this battle (the ones picked for a PvP battle).
		/// </summary>
		public Item[] items;
	}
}
