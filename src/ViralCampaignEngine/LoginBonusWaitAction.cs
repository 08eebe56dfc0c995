/*
 * State task that hides the tap prompt and shows the next bonus on entry. It does nothing per
 * frame or on stop and sends no event to leave.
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
	public class LoginBonusWaitAction : ActionTask {

		protected override void OnExecute()
		{
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.LoginBonusUI.TapAttentionEnable(false);
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.LoginBonusUI.ShowNextBonus();
		}
		protected override void OnUpdate() {
			
		}
		protected override void OnStop()
		{
		}

	}
}
