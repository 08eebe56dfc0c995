namespace HomeEngine.Task
{
	/// <summary>
	/// ホーム画面のイベントキー: sent through HomeState.SendEvent and matched by ConditionEvent.
	/// </summary>
	public enum HomeSendKey
	{
		HomeTop,
		QuestMenu,
		QuestSelect,
		MultiEntry,
		MultiRecruit,
		Redirect,
		Layoff,
	}
}
