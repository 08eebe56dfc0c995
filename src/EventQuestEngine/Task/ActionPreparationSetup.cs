/*
 * Calls ActivePreparation and builds the preparation UI in one call, ending at once; OnStop
 * returns to 20 FPS and hides the loading indicator.
 */
using Nordatro;
using UnityEngine;

namespace EventQuestEngine.Task
{
	public class ActionPreparationSetup : EventQuestActionTask
	{
		protected override string info
		{
			get { return "PreparationSetup"; }
		}
		protected override void OnExecute ()
		{
			ActivePreparation();
			EventQuestScene.UI.Preparation.Setup();
			EndAction();
		}
		protected override void OnStop()
		{
			Setting.SetFPS(20);
			SceneFront.TryShowLoading(false);
		}
	}
}
