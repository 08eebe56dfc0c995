namespace Guild
{
	/// <summary>
	/// ギルドルームで選ばれている画面. Kept in the FSM blackboard as "room_state".
	/// </summary>
	public enum RoomState
	{
		None,		// ルーム.
		Emblem,		// エンブレム.
		Member,		// メンバー.
		Request,	// 加入申請.
		Setting,	// 設定.
		Recruit,	// 勧誘.
	}
}
