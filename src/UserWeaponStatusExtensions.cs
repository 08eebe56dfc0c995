using Model;

/// <summary>
/// States of a user weapon read by the repair, supply, reinforce and item screens, as ClientWeapon
/// gives them for the older screens.
/// </summary>
public static class UserWeaponStatusExtensions
{
	/// <summary>LPの割合 (0 to 1); 0 when there is no maximum.</summary>
	public static float LpRate(this UserWeapon userWeapon)
	{
		return 0 < userWeapon.max_lp ? (float)userWeapon.lp / userWeapon.max_lp : 0f;
	}

	/// <summary>魔核崩壊: no LP left.</summary>
	public static bool IsLost(this UserWeapon userWeapon)
	{
		return userWeapon.lp <= 0;
	}

	/// <summary>戦闘不能: no HP left.</summary>
	public static bool IsDown(this UserWeapon userWeapon)
	{
		return userWeapon.hp <= 0;
	}

	/// <summary>Nothing to repair: HP and LP are both full.</summary>
	public static bool NoDamage(this UserWeapon userWeapon)
	{
		return userWeapon.max_hp <= userWeapon.hp && userWeapon.max_lp <= userWeapon.lp;
	}

	/// <summary>The level has reached its maximum.</summary>
	public static bool IsLvMax(this UserWeapon userWeapon)
	{
		return userWeapon.max_level <= userWeapon.level;
	}

	/// <summary>
	/// Rubies needed to raise the weapon from its level to nextLevel (see ReinforceCost.GetCost);
	/// 0 when the weapon's master data is missing.
	/// </summary>
	public static int ReinforceCost(this UserWeapon userWeapon, int nextLevel)
	{
		var weapon = userWeapon.TryGetWeapon();
		return weapon == null ? 0 : global::ReinforceCost.GetCost(weapon.rarity, userWeapon.level, nextLevel);
	}
}
