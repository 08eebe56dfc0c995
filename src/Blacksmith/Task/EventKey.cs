namespace Blacksmith.Task
{
	/// <summary>
	/// 鍛冶屋画面のイベントキー: sent through BlacksmithFSM.SendEvent and matched by ConditionEvent.
	/// </summary>
	public enum EventKey
	{
		Weapon,
		Reinforce,
		Remodel,
	}
}
