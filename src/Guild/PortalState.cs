namespace Guild
{
	/// <summary>
	/// ギルド未所属時のポータル画面で選ばれている画面. Kept in the FSM blackboard as "portal_state".
	/// </summary>
	public enum PortalState
	{
		None,		// ポータル.
		Create,		// ギルド設立.
		Search,		// ギルド検索.
		Request,	// 加入申請.
		Recruit,	// 勧誘待ち.
		Submit,		// 決定.
	}
}
