/*
 * Watchdog task: whenever the scene manager's start flag is off and the current state is not
 * Standby, it sends the Standby event. Clearing the flag therefore pulls any running screen back
 * to standby.
 */
using Nordatro;
using UnityEngine;
using LegacyNodeCanvas;
using LegacyNodeCanvas.Tasks.Actions;
using SensorToy;
using ViralCampaignEngine;
using Global.UI;

namespace ViralCampaignEngine
{
	[Category("ViralCampaign")]
	public class ViralCampaignStandbyCheckAction : ActionTask {
		
		protected override void OnExecute()
		{
		}
		protected override void OnUpdate() {
			if(!SingletonMonoBehaviour<ViralCampaignSceneManager>.Instance.startFlag){
				// The state name check stops the Standby event from being sent again once that
				// state is current.
				if(SingletonMonoBehaviour<ViralCampaignSceneManager>.Instance.CurrentStateName!="Standby")
				{
					SingletonMonoBehaviour<ViralCampaignSceneManager>.Instance.SendEvent(ViralCampaignSceneManager.SceneSendKey.Standby);
				}
			}
		}
		protected override void OnStop()
		{
		}

	}
}
