namespace Item.Task
{
	/// <summary>
	/// アイテム画面のイベントキー: sent through ItemFSM.SendEvent and matched by ConditionEvent.
	/// </summary>
	public enum EventKey
	{
		Item,
		Weapon,
		Generate,
	}
}
