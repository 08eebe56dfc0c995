/*
 * Calls ActiveArea, resets the selection and rebuilds the event list in one call, ending at once;
 * OnStop returns to 20 FPS and hides the loading indicator.
 */
using UnityEngine;
using Nordatro;

namespace EventQuestEngine.Task
{
	public class ActionAreaSetup : EventQuestActionTask
	{
		protected override string info
		{
			get { return "AreaSetup"; }
		}

		protected override void OnExecute ()
		{
			ActiveArea();
			EventQuestScene.Select.Reset();
			EventQuestScene.UI.EventList.Clear();
			EventQuestScene.UI.EventList.Setup();
			EndAction();
		}
		protected override void OnStop()
		{
			Setting.SetFPS(20);
			SceneFront.TryShowLoading(false);
		}
	}
}
