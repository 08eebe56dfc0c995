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

	/// <summary>
	/// Rank code (rank_string, as IconAtlas.ParameterRank takes it) of the job's ability for the
	/// element; null when it has none.
	/// </summary>
	public static string GetElementAbilityRank(this Job job, int elementId)
	{
		var ability = BestAbility(job, Element, elementId);
		return ability != null ? ability.ability_rank.rank_string : null;
	}

	/// <summary>
	/// Rank code of the job's ability for the weapon type; null when it has none.
	/// </summary>
	public static string GetWeaponTypeAbilityRank(this Job job, int weaponTypeId)
	{
		var ability = BestAbility(job, WeaponType, weaponTypeId);
		return ability != null ? ability.ability_rank.rank_string : null;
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
		return border < AbilityRank(job, Element, elementId);
	}

	/// <summary>The weapon type's rank is above border.</summary>
	public static bool IsGoodWeaponType(this Job job, int weaponTypeId, int border)
	{
		return border < AbilityRank(job, WeaponType, weaponTypeId);
	}

	/// <summary>
	/// How well the job suits a weapon: the rank for its element plus the rank for its type.
	/// </summary>
	public static int GoodValue(this Job job, int elementId, int weaponTypeId)
	{
		return AbilityRank(job, Element, elementId) + AbilityRank(job, WeaponType, weaponTypeId);
	}

	/// <summary>Rank of the job's best ability of the kind; 0 when it has none.</summary>
	static int AbilityRank(Job job, string dataType, int dataId)
	{
		var ability = BestAbility(job, dataType, dataId);
		return ability != null ? ability.ability_rank.rank : 0;
	}

	static JobAbility BestAbility(Job job, string dataType, int dataId)
	{
		if (job == null || job.job_abilities == null) return null;
		return job.job_abilities
			.Where(a => a.data_type == dataType && a.data_id == dataId && a.ability_rank != null)
			.OrderByDescending(a => a.ability_rank.rank)
			.FirstOrDefault();
	}

	static int GoodCount(Job job, string dataType, int dataId)
	{
		if (job == null || job.job_abilities == null) return 0;
		return job.job_abilities.Count(a => a.data_type == dataType && a.data_id == dataId
			&& a.ability_rank != null && 0 < a.ability_rank.rank);
	}
}
