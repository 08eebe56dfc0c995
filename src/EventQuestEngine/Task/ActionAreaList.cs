/*
 * Calls ActiveArea when executed and adds no other step.
 */
using UnityEngine;

namespace EventQuestEngine.Task
{
	public class ActionAreaList : EventQuestActionTask
	{
		protected override string info
		{
			get { return "AreaList"; }
		}

		protected override void OnExecute ()
		{
			ActiveArea();
		}
	}
}
