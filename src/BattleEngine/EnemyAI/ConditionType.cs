namespace BattleEngine.EnemyAI
{
	/// <summary>
	/// 敵AIの発動条件 (read from the master data by name, see EnemyAICondition.Satisfactory)
	/// </summary>
	public enum ConditionType
	{
		None,
		FirstMove,
		EnemyHpRate,
		EnemyLife,
		EnemyGuardRate,
		EnemyGuardBreak,
		EnemyCount,
		PlayerAttackType,
		PlayerElement,
		WeaponType,
		WeaponTag,
		WeaponBaseId,
		WeaponId,
		BlazeGauge,
		BattleSecret,
		TimeCount,
		TimeLeft,
		WaveNumber,
	}
}
