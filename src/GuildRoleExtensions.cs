/*
 * Tests a guild role by key or by id. Each test returns false for a null role instead of throwing.
 */
using Model;

public static class GuildRoleExtensions
{
	/// <summary>ギルドマスターか</summary>
	public static bool IsMaster(this Guild_Role role)
	{
		return null != role && role.key == "master";
	}

	/// <summary>ギルド副マスターか</summary>
	public static bool IsSubMaster(this Guild_Role role)
	{
		return null != role && role.key == "sub_master";
	}

	public static bool IsMemberRemove(this Guild_Role role)
	{
		// Unlike IsMaster and IsSubMaster, this method and IsNone match on id rather than key.
		return null != role && role.id == -1;
	}

	public static bool IsNone(this Guild_Role role)
	{
		return null != role && role.id == 0;
	}
}
