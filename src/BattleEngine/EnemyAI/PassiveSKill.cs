namespace BattleEngine.EnemyAI
{
	/// <summary>
	/// 敵スキルの行動タイプ (EnemySkill.Type). No caller names a member yet.
	/// </summary>
	public enum PassiveSKill
	{
	}
}
