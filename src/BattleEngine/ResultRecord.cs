namespace BattleEngine
{
	/// <summary>
	/// 戦績ボーナスの種類 (ResultBattle's bonuses); the order is the order of the score bonuses in
	/// ResultFame.Records.
	/// </summary>
	public enum ResultRecord
	{
		BlazeDrive,
		NoKnockDown,
		NoDamage,
		NearDeath,
		NoGuard,
		AllGuard,
	}
}
