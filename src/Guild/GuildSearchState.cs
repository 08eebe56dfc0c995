namespace Guild
{
	/// <summary>
	/// ギルド検索の種類. Kept in the FSM blackboard as "guild_search".
	/// </summary>
	public enum GuildSearchState
	{
		None,		// 未検索.
		Recommend,	// おすすめ.
		Condition,	// 条件検索.
	}
}
