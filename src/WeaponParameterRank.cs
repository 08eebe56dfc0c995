using Menu;
using Model;
using System.Linq;

/// <summary>
/// 武器パラメーターレベル処理
/// </summary>
public class WeaponParameterRank
{
	/// <summary>
	/// Takes the rank table from the master data (the login flow that does not go through
	/// MasterData.Set).
	/// </summary>
	public static void LoadWeaponParameterRank(Model.WeaponParameterRank[] ranks)
	{
		Nordatro.MasterData.WeaponParameterRanks = Nordatro.MasterData.SafeEnumerable(ranks).ToList();
	}

	/// <summary>
	/// 武器の攻撃力からレベルを取得
	/// </summary>
	/// <returns></returns>
	/// <param name="attackParam">Attack parameter.</param>
	public static string GetAttackRank(int attackParam)
	{
		// Takes the first "attack" row whose min and max hold the value, both ends included. A row
		// with min 100 and max 199 matches 100 and 199. If nothing matches, or the rank is empty,
		// the result is "d".
		var rank = Nordatro.MasterData.WeaponParameterRanks
			.Where(param => param.category == "attack")
			.Where(param => (param.min <= attackParam) && (attackParam <= param.max))
			.Select(param => param.rank).FirstOrDefault();
		return string.IsNullOrEmpty(rank) ? "d" : rank;
	}

	/// <summary>
	/// 武器の防御力からレベルを取得
	/// </summary>
	/// <returns></returns>
	/// <param name="defenseParam">Defense parameter.</param>
	public static string GetDefenseRank(int defenseParam)
	{
		// Same rule as GetAttackRank, using the "defense" rows.
		var rank = Nordatro.MasterData.WeaponParameterRanks
			.Where(param => param.category == "defense")
				.Where(param => (param.min <= defenseParam) && (defenseParam <= param.max))
				.Select(param => param.rank).FirstOrDefault();
		return string.IsNullOrEmpty(rank) ? "d" : rank;
	}
}
