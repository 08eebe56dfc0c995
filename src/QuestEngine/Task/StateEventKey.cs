/*
 * Event keys for the quest task states, from the area list through entry.
 */
namespace QuestEngine.Task
{
	public enum StateEventKey
	{
		AreaList,
		AreaMove,
		DungeonList,
		QuestConfirm,
		Preparation,
		Entry,
	}
}
