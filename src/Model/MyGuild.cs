using System;

namespace Model
{
	/// <summary>
	/// Serializable guild home response: status and battle timing, join and create flags, platinum,
	/// guild detail, plan types, roles, battle group, waiting-user record, member record, event
	/// item quantities and characters.
	/// </summary>
	[Serializable]
	public class MyGuild : ApiResponse
	{
		public int status;
		public int battle_time_left;
		public int time_until_next_battle;
		/// <summary>
		/// join_requesting and can_create_guild are flags that sit next to the guild data.
		/// </summary>
		public bool join_requesting;
		public bool can_create_guild;
		public string prologue_scenario_sheet_name;
		public int platinum_amount;
		public GuildDetail guild_detail;
		public Guild_PlanType[] guild_plan_types;
		public Guild_Role[] guild_roles;
		public GuildBattleGroup guild_battle_group;
		public GuildInviteWaitingUser guild_invite_waiting_user;
		public GuildUser guild_user;
		/// <summary>
		/// Item quantities are kept in separate lists for guild events and personal events.
		/// </summary>
		public ItemQuantity[] guild_event_item_quantities;
		public ItemQuantity[] personal_event_item_quantities;
		public GuildCharacter[] characters;
	}
}
