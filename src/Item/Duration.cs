namespace Item
{
	/// <summary>
	/// アイテムの持続 (BattleEngine.ItemData); Timer: seconds, Wave: waves
	/// </summary>
	public enum Duration
	{
		Instant,
		Timer,
		Wave,
	}
}
