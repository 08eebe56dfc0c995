namespace BattleEngine.Task.Cheer
{
	/// <summary>
	/// 応援のイベントキー (CheerActionTask, ConditionEvent)
	/// </summary>
	public enum CheerSendKey
	{
		Stop,
	}
}
