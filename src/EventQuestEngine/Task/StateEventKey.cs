/*
 * Names the events that move the event quest screen between its lists, maps, unlock steps and
 * entry.
 */
namespace EventQuestEngine.Task
{
	/// <summary>
	/// イベントクエストのイベントキー (EventQuestState.SendEvent, ConditionEvent)
	/// </summary>
	public enum StateEventKey
	{
		AdventList,
		AreaList,
		AreaMove,
		DungeonList,
		DungeonMap,
		QuestList,
		Preparation,
		Entry,
		UnlockConfirm,
		UnlockSubmit,
		UnlockCancel,
	}
}
