namespace AreaBattle
{
	/// <summary>
	/// エリアバトルを開いた時の画面 (AreaBattleManager.SetOpenState); AreaBattle: the normal start
	/// </summary>
	public enum OpenState
	{
		AreaBattle,
		TopView,
		TotalRanking,
		AreaRanking,
		FirstRankers,
	}
}
