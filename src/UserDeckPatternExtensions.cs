/*
 * Checks whether a deck pattern can be equipped and whether all of its weapon slots are empty.
 */
using System.Linq;
using Model;

public static class UserDeckPatternExtensions
{
	public static bool IsEquip(this UserDeckPattern pattern)
	{
		var result = true;
		// Both first slots must be non-null, and any non-null weapon that is hunting or in_depot
		// blocks equipping.
		result &= (0 < pattern.user_weapons.Length && null != pattern.user_weapons[0]);
		result &= (0 < pattern.user_jobs.Length && null != pattern.user_jobs[0]);
		foreach(var um in pattern.user_weapons)
		{
			if(null == um) continue;
			result &= !um.hunting;
			result &= !um.in_depot;
		}
		return result;
	}

	public static bool IsWeaponEmpty(this UserDeckPattern pattern)
	{
		// An empty array also counts as empty.
		return pattern.user_weapons.All(uw => null == uw);
	}
}
