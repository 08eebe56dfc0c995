/*
 * Node-canvas action that shows the scenario UI and starts playback, then sends the Scenario event
 * every frame once the loaded flag is set.
 */
using UnityEngine;

using LegacyNodeCanvas;

namespace UtageEngine
{
	[Category("Utage")]
	public class UtageScenarioStartAction : ActionTask {

		public UtageScenarioStartAction()
		{
        }
        
		protected override void OnExecute()
		{
            Nordatro.SingletonMonoBehaviour<UtageSceneManager>.Instance.UIRootActive(true);
            Nordatro.SingletonMonoBehaviour<UtageSceneManager>.Instance.ScenarioStart();
		}
        
		protected override void OnUpdate()
		{
            if (Menu.FlagManager.IsUtageScenarioLoaded == true)
            {
                Nordatro.SingletonMonoBehaviour<UtageSceneManager>.Instance.SendEvent(UtageSceneManager.SceneSendKey.Scenario);
            }
		}
        
		protected override void OnStop()
		{
            // Clearing the flag on stop makes a later run wait for its own load.
            Menu.FlagManager.IsUtageScenarioLoaded = false;
		}
	}
}
