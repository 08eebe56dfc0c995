namespace BattleEngine.EnemyTask
{
	/// <summary>
	/// 敵のイベントキー (EnemyState.SendEvent, ConditionEvent)
	/// </summary>
	public enum EventKey
	{
		StepIn,
		SlideIn,
		Dead,
		Victory,
		TimeLimit,
	}
}
