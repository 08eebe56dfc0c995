/*
 * Exposes variables of a NodeCanvas state machine's blackboard as typed properties, so guild code
 * and the state machine graph share the same values. Each property reads or writes one fixed key,
 * and that key must exist on the blackboard with a matching type. Clear returns every variable to
 * its default, and ResetGuild resets only the guild creation form fields.
 */
using System;
using NodeCanvas.StateMachines;
using UnityEngine;

namespace Guild
{
	[Serializable]
	public class GuildFSM
	{
		[SerializeField]
		private FSMOwner owner;

		/// <summary>
		/// Compares the current state's name with "Standby", so renaming that state in the graph
		/// changes this result.
		/// </summary>
		public bool IsStandby { get { return owner.currentStateName == "Standby"; } }

		public int MyGuildId
		{
			get { return owner.blackboard.GetValue<int>("my_guild_id"); }
			set { owner.blackboard.SetValue("my_guild_id", value); }
		}

		public int JoinGuildId
		{
			get { return owner.blackboard.GetValue<int>("join_guild_id"); }
			set { owner.blackboard.SetValue("join_guild_id", value); }
		}

		public string GuildName
		{
			get { return owner.blackboard.GetValue<string>("guild_name"); }
			set { owner.blackboard.SetValue("guild_name", value); }
		}

		public string GuildDescription
		{
			get { return owner.blackboard.GetValue<string>("guild_description"); }
			set { owner.blackboard.SetValue("guild_description", value); }
		}

		public int GuildPlanType
		{
			get { return owner.blackboard.GetValue<int>("guild_plan_type"); }
			set { owner.blackboard.SetValue("guild_plan_type", value); }
		}

		public int GuildJoinType
		{
			get { return owner.blackboard.GetValue<int>("guild_join_type"); }
			set { owner.blackboard.SetValue("guild_join_type", value); }
		}

		public PortalState PortalState
		{
			get { return owner.blackboard.GetValue<PortalState>("portal_state"); }
			set { owner.blackboard.SetValue("portal_state", value); }
		}

		public RoomState RoomState
		{
			get { return owner.blackboard.GetValue<RoomState>("room_state"); }
			set { owner.blackboard.SetValue("room_state", value); }
		}

		public GuildSearchState GuildSearch
		{
			get { return owner.blackboard.GetValue<GuildSearchState>("guild_search"); }
			set { owner.blackboard.SetValue("guild_search", value); }
		}

		public int UserId
		{
			get { return owner.blackboard.GetValue<int>("user_id"); }
			set { owner.blackboard.SetValue("user_id", value); }
		}

		public int RoleId
		{
			get { return owner.blackboard.GetValue<int>("role_id"); }
			set { owner.blackboard.SetValue("role_id", value); }
		}

		public int EmblemId
		{
			get { return owner.blackboard.GetValue<int>("emblem_id"); }
			set { owner.blackboard.SetValue("emblem_id", value); }
		}

		public int Platinum
		{
			get { return owner.blackboard.GetValue<int>("platinum"); }
			set { owner.blackboard.SetValue("platinum", value); }
		}

		public string Scenario
		{
			get { return owner.blackboard.GetValue<string>("scenario"); }
			set { owner.blackboard.SetValue("scenario", value); }
		}

		public void ResetGuild()
		{
			GuildName = string.Empty;
			GuildDescription = string.Empty;
			GuildPlanType = 0;
			GuildJoinType = 0;
		}

		public void Clear()
		{
			MyGuildId = 0;
			JoinGuildId = 0;
			UserId = 0;
			// RoleId resets to -100 rather than 0, unlike the other ids.
			RoleId = -100;
			EmblemId = 0;
			Platinum = 0;

			PortalState = Guild.PortalState.None;
			RoomState = Guild.RoomState.None;
			GuildSearch = GuildSearchState.None;
			Scenario = string.Empty;

			// Clears the creation form fields as part of the full reset.
			ResetGuild();
		}
	}
}
