using System.Linq;
using Model;

/// <summary>
/// How good a job is with an element or a weapon type, from its abilities (data_type "Element" or
/// "WeaponType", data_id the element or weapon type id), as ClientJob reads them.
/// </summary>
public static class JobAbilityExtensions
{
	const string Element = "Element";
	const string WeaponType = "WeaponType";

	/// <summary>Rank of the job's ability for the element; 0 when it has none.</summary>
	public static int GetElementAbilityRank(this Job job, int elementId)
	{
		return AbilityRank(job, Element, elementId);
	}

	/// <summary>Rank of the job's ability for the weapon type; 0 when it has none.</summary>
	public static int GetWeaponTypeAbilityRank(this Job job, int weaponTypeId)
	{
		return AbilityRank(job, WeaponType, weaponTypeId);
	}

	/// <summary>Abilities for the element with a rank above zero.</summary>
	public static int GoodElementAbilityCount(this Job job, int elementId)
	{
		return GoodCount(job, Element, elementId);
	}

	/// <summary>Abilities for the weapon type with a rank above zero.</summary>
	public static int GoodWeaponTypeAbilityCount(this Job job, int weaponTypeId)
	{
		return GoodCount(job, WeaponType, weaponTypeId);
	}

	/// <summary>The element's rank is above border.</summary>
	public static bool IsGoodElement(this Job job, int elementId, int border)
	{
		return border < job.GetElementAbilityRank(elementId);
	}

	/// <summary>The weapon type's rank is above border.</summary>
	public static bool IsGoodWeaponType(this Job job, int weaponTypeId, int border)
	{
		return border < job.GetWeaponTypeAbilityRank(weaponTypeId);
	}

	/// <summary>
	/// How well the job suits a weapon: the rank for its element plus the rank for its type.
	/// </summary>
	public static int GoodValue(this Job job, int elementId, int weaponTypeId)
	{
		return job.GetElementAbilityRank(elementId) + job.GetWeaponTypeAbilityRank(weaponTypeId);
	}

	static int AbilityRank(Job job, string dataType, int dataId)
	{
		if (job == null || job.job_abilities == null) return 0;
		var ability = job.job_abilities
			.Where(a => a.data_type == dataType && a.data_id == dataId && a.ability_rank != null)
			.OrderByDescending(a => a.ability_rank.rank)
			.FirstOrDefault();
		return ability != null ? ability.ability_rank.rank : 0;
	}

	static int GoodCount(Job job, string dataType, int dataId)
	{
		if (job == null || job.job_abilities == null) return 0;
		return job.job_abilities.Count(a => a.data_type == dataType && a.data_id == dataId
			&& a.ability_rank != null && 0 < a.ability_rank.rank);
	}
}
