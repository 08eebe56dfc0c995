/*
 * Serializable guild types grouped into two regions. The base types describe a guild and its
 * members, emblems, invites, join requests, lent weapons, roles, plan types, battle groups and
 * characters. The response types wrap these in ApiResponse subclasses for detail, list, search,
 * create, update, invest, join, role and invite-wait results. GuildResult adds no fields.
 */
using System;

namespace Model
{
	#region Base Type

	/// <summary>
	/// A guild's profile, membership counts, rank and ranking, and master user summary.
	/// </summary>
	[Serializable]
	public class Guild
	{
		public int id;
		public string name;
		public string description;
		public int plan_type;
		public int join_type;
		public int member_count;
		public int max_member_count;
		public string rank;
		public int ranking;
		public int master_user_id;
		public string master_user_name;
		public int master_weapon_id;
		public int master_job_id;
		public int master_job_texture_id;
		public int texture_id;
	}

	/// <summary>
	/// A member's contribution and rank, days in the guild, user record and role.
	/// </summary>
	[Serializable]
	public class GuildUser
	{
		public int user_id;
		public int contribution;
		public int contribution_rank;
		public int belonging_day_count;
		public User user;
		public Guild_Role guild_role;
	}

	/// <summary>
	/// An emblem held by a guild with its level, exp, exp to the next level and Emblem.
	/// </summary>
	[Serializable]
	public class GuildEmblem
	{
		public int id;
		public int emblem_id;
		public int level;
		public int exp;
		public int exp_to_next_level;
		public Emblem emblem;
	}

	/// <summary>
	/// An invite linking a user and a guild.
	/// </summary>
	[Serializable]
	public class GuildInvite
	{
		public User user;
		public Guild guild;
	}

	/// <summary>
	/// A user waiting for invites, with a plan type and update time.
	/// </summary>
	[Serializable]
	public class GuildInviteWaitingUser
	{
		public int plan_type;
		public int updated_time;
		public User user;
	}

	/// <summary>
	/// A join request linking a guild and a user.
	/// </summary>
	[Serializable]
	public class GuildJoinRequest
	{
		public Guild guild;
		public User user;
	}

	/// <summary>
	/// A weapon lent inside a guild, with its position, guild, user and UserWeapon.
	/// </summary>
	[Serializable]
	public class GuildLendingUserWeapon
	{
		public int position;
		public Guild guild;
		public User user;
		public UserWeapon user_weapon;
	}

	/// <summary>
	/// A guild role with id, name, key and description.
	/// </summary>
	[Serializable]
	public class Guild_Role
	{
		public int id;
		public string name;
		public string key;
		public string description;
	}

	/// <summary>
	/// A guild plan type as an id and a name.
	/// </summary>
	[Serializable]
	public class Guild_PlanType
	{
		public int id;
		public string name;
	}

	/// <summary>
	/// A battle group listing its guilds.
	/// </summary>
	[Serializable]
	public class GuildBattleGroup
	{
		public int id;
		public Guild[] guilds;
	}

	/// <summary>
	/// A guild character with texture, message and voice id.
	/// </summary>
	[Serializable]
	public class GuildCharacter
	{
		public int id;
		public int character_id;
		public string category;
		public string name;
		public string texture_name;
		public string message;
		public int voice_id;
	}



	#endregion

	#region APIResponse Type
	/// <summary>
	/// Full guild detail: guild, master user, members and emblems.
	/// </summary>
	[Serializable]
	public class GuildDetail : ApiResponse
	{
		public Guild guild;
		public User master_user;
		public GuildUser[] guild_users;
		public GuildEmblem[] guild_emblems;
	}

	[Serializable]
	public class GuildUserList : ApiResponse
	{
		public GuildUser[] guild_users;
	}

	[Serializable]
	public class GuildInviteList : ApiResponse
	{
		public GuildInvite[] guild_invites;
	}

	[Serializable]
	public class GuildInviteWaitingUserList : ApiResponse
	{
		public GuildInviteWaitingUser[] guild_invite_waiting_users;
	}

	[Serializable]
	public class GuildJoinRequestList : ApiResponse
	{
		public GuildJoinRequest[] guild_join_requests;
	}

	[Serializable]
	public class GuildLendingUserWeaponList : ApiResponse
	{
		public GuildLendingUserWeapon[] guild_lending_user_weapons;
	}

	[Serializable]
	public class GuildSearchResult : ApiResponse
	{
		public Guild[] guilds;
	}

	[Serializable]
	public class GuildCreateResult : ApiResponse
	{
		public Guild guild;
	}

	[Serializable]
	public class GuildUpdateResult : ApiResponse
	{
		public Guild guild;
	}

	/// <summary>
	/// Invest response with the platinum amount, updated emblems and the exp growth.
	/// </summary>
	[Serializable]
	public class GuildInvestResult : ApiResponse
	{
		public int platinum_amount;
		public GuildEmblem[] guild_emblems;
		public ExpGrowth exp_growth;
	}

	/// <summary>
	/// Join response with a message and the joined guild.
	/// </summary>
	[Serializable]
	public class GuildJoinResult : ApiResponse
	{
		public string message;
		public Guild guild;
	}

	/// <summary>
	/// Role update response returning the changed GuildUser.
	/// </summary>
	[Serializable]
	public class GuildUpdateRoleResult : ApiResponse
	{
		public GuildUser guild_user;
	}

	/// <summary>
	/// Invite-wait registration response returning the waiting-user record.
	/// </summary>
	[Serializable]
	public class GuildWaitForInviteResult : ApiResponse
	{
		public GuildInviteWaitingUser guild_invite_waiting_user;
	}

	// 汎用的
	[Serializable]
	public class GuildResult : ApiResponse
	{

	}

	#endregion
}
