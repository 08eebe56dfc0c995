/*
 * Calls ActivePreparation when executed and adds no other step.
 */
using Nordatro;
using UnityEngine;

namespace EventQuestEngine.Task
{
	public class ActionPreparation : EventQuestActionTask
	{
		protected override string info
		{
			get { return "Preparation"; }
		}
		protected override void OnExecute()
		{
			ActivePreparation();
		}
	}
}
