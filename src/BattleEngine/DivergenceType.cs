namespace BattleEngine
{
	/// <summary>
	/// 分岐条件の種類 (read from quest_wave_divergences.condition_type by name, see Divergence.ConditionCheck)
	/// </summary>
	public enum DivergenceType
	{
		Absolute,
		NoBlazeDrive,
		WithBlazeDrive,
		NoBreak,
		WithBreak,
		TimeLimit,
		NoGuard,
		AllGuard,
		BlazeDriveFinish,
		BreakFinish,
		AllLiving,
		Prayed,
	}
}
