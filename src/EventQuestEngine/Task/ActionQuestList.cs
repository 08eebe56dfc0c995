/*
 * Calls ActiveQuest when executed and adds no other step.
 */
using UnityEngine;

namespace EventQuestEngine.Task
{
	public class ActionQuestList : EventQuestActionTask
	{
		protected override string info
		{
			get { return "QuestList"; }
		}

		protected override void OnExecute ()
		{
			ActiveQuest();
		}
	}
}
