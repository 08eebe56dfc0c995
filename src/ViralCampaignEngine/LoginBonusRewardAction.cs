/*
 * State task for the login bonus reward. It shows the reward on entry and does nothing per frame.
 * On stop it clears the tap flag and ends the reward display.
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
	public class LoginBonusRewardAction : ActionTask {

		protected override void OnExecute()
		{
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.LoginBonusUI.RewardEnable();
		}
		protected override void OnUpdate() {

		}
		protected override void OnStop()
		{
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.LoginBonusUI.IsTap=false;
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.LoginBonusUI.RewardEnd();
		}

	}
}
