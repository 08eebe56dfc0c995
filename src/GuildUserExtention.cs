/*
 * Reports whether a guild member holds the "master" or "sub_master" role by comparing its role
 * key; a member with no role is neither.
 */
using Model;

public static class GuildUserExtention
{
	public static bool IsMaster(this GuildUser guildUser)
	{
		if (guildUser.guild_role != null)
		{
			var key = guildUser.guild_role.key;
			if (key == "master")
			{
				return true;
			}
		}
		return false;
	}

	public static bool IsSubMaster(this GuildUser guildUser)
	{
		if (guildUser.guild_role != null)
		{
			var key = guildUser.guild_role.key;
			if (key == "sub_master")
			{
				return true;
			}
		}
		return false;
	}
}
