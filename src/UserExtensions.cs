/*
 * Returns the user's leader_weapon, or looks it up in MasterData by leader_weapon_id when that
 * field is null.
 */
using Model;
using Nordatro;

public static class UserExtensions
{
	/// <summary>リーダー武器が取得できない場合にマスターデータから取得を試みる</summary>
	public static Weapon TryGetLeaderWeapon(this User user)
	{
		return null != user.leader_weapon ? user.leader_weapon : MasterData.GetWeapon(user.leader_weapon_id);
	}
}
