namespace BattleEngine.Task.Friend
{
	/// <summary>
	/// フレンドのイベントキー (FriendActionTask, ConditionEvent); None: no event
	/// </summary>
	public enum FriendSendKey
	{
		None,
		Idle,
		Skip,
		Stop,
	}
}
