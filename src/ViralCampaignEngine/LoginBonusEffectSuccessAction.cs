/*
 * State task for the login bonus success effect. It shows the success display on entry and asks
 * for the reward state once the UI reports a tap. On stop it clears the tap flag, so the next
 * state does not react to the same tap.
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
	public class LoginBonusEffectSuccessAction : ActionTask {

		protected override void OnExecute()
		{
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.LoginBonusUI.SuccessEnable(true);
		}
		protected override void OnUpdate() {
			if (SingletonMonoBehaviour<ViralCampaignMaker>.Instance.LoginBonusUI.IsTap) {
				SingletonMonoBehaviour<ViralCampaignSceneManager>.Instance.SendEvent(ViralCampaignSceneManager.SceneSendKey.LoginBonusReward);
			}
		}
		protected override void OnStop()
		{
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.LoginBonusUI.IsTap=false;
		}

	}
}
