namespace BattleEngine.EnemyAI
{
	/// <summary>
	/// 敵の行動が使う特殊スキル (read from the master data by name; None: no skill)
	/// </summary>
	public enum SkillType
	{
		None,
		ArmorPierce,
		BlazeAbsorb,
		BreakRecovery,
		GuardRecovery,
		HealAddition,
		HealMultiply,
		InstantDeath,
		NoWait,
	}
}
