namespace BattleEngine.Skill
{
	/// <summary>
	/// 効果の持続 (Instant: once, Timer: seconds, Wave: waves)
	/// </summary>
	public enum Duration
	{
		Instant,
		Timer,
		Wave,
	}
}
