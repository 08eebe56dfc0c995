namespace GachaEngine.Task
{
	/// <summary>
	/// Event values sent to the gacha FSM (GachaState.SendEvent) and matched by ConditionEvent.
	/// </summary>
	public enum GachaSendKey
	{
		BackEvent,
		BackSale,
		TicketSelect,
		SpellList,
		SpellInput,
		SpellResult,
		SlotList,
		SlotDraw,
	}
}
