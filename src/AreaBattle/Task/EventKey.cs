namespace AreaBattle.Task
{
	/// <summary>
	/// エリアバトルのイベントキー; None (the default) counts as unset in AreaBattleFSM.PreviousEvent
	/// </summary>
	public enum EventKey
	{
		None,
		TopView,
		Entry,
		AreaList,
		AreaMove,
		AreaRanking,
		FirstRankers,
		TotalRanking,
		DefenseList,
		DefenseSetup,
		DefenseView,
		MatchView,
		MatchReload,
		ItemClose,
		Reward,
	}
}
