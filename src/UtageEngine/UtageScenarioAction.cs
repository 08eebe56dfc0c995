/*
 * Node-canvas action that prepares the scenario scene on entry: loading off, skip mode off and its
 * button hidden, and the quest name and player name refreshed. OnUpdate and OnStop do nothing.
 */
using UnityEngine;

using LegacyNodeCanvas;

namespace UtageEngine
{
	[Category("Utage")]
	public class UtageScenarioAction : ActionTask {

		public UtageScenarioAction()
		{
        }
        
		protected override void OnExecute()
		{
            Nordatro.SceneManager.SetLoading(false);
            Nordatro.SingletonMonoBehaviour<UtageSceneManager>.Instance.SkipModeEnable(false);
            Nordatro.SingletonMonoBehaviour<UtageSceneManager>.Instance.SetQuestName();
            Nordatro.SingletonMonoBehaviour<UtageSceneManager>.Instance.SetName();
            Nordatro.SingletonMonoBehaviour<UtageSceneManager>.Instance.SkipButtonActive(false);
		}
		protected override void OnUpdate()
		{
		}
        
		protected override void OnStop()
		{
		}
	}
}
