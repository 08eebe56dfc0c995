/*
 * Action that makes the mission screen and its scroll list visible and builds the list from
 * current data; its OnUpdate is empty, so it never ends on its own.
 */
using UnityEngine;

namespace MiniMission.Task
{
	public class ActionShow : MiniMissionActionTask
	{
		protected override string info { get { return "Show"; } }

		protected override void OnExecute()
		{
			MiniMissionManager.UI.SetActive(true);
			MiniMissionManager.Scroll.SetActive(true);
			MiniMissionManager.Scroll.Setup();
		}

		protected override void OnUpdate() { }
	}
}
