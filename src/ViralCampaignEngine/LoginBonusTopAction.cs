/*
 * State task for the login bonus top screen. On entry it sets 20 FPS, shows the login bonus
 * tutorial popup when the scene front exists, and enables and sets up the top. It then waits for a
 * tap before starting the effect state.
 */
using Nordatro;
using System;
using UnityEngine;
using LegacyNodeCanvas;
using LegacyNodeCanvas.Tasks.Actions;
using SensorToy;
using ViralCampaignEngine;
using Global.UI;

namespace ViralCampaignEngine
{
	[Category("ViralCampaign")]
	public class LoginBonusTopAction : ActionTask {

		protected override void OnExecute()
		{
			Nordatro.Setting.SetFPS (20);
			SceneFront front = SingletonMonoBehaviour<SceneFront>.Instance;
			// The bool cast uses Unity's object check, so a missing or destroyed scene front skips
			// the tutorial.
			if ((bool)front) {
				front.PopupTutorial.Show(PopupTutorial.Type.tutorial_popup_login_bonus);
			}
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.LoginBonusTopEnable(true);
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.LoginBonusSetup();

		}
		protected override void OnUpdate() {
			if (SingletonMonoBehaviour<ViralCampaignMaker>.Instance.LoginBonusUI.IsTap) {
				SingletonMonoBehaviour<ViralCampaignSceneManager>.Instance.SendEvent(ViralCampaignSceneManager.SceneSendKey.LoginBonusEffectStart);
			}
		}
		protected override void OnStop()
		{
			// Clearing the tap here keeps the tap that ended this state from also triggering the
			// next one.
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.LoginBonusUI.IsTap=false;
		}

	}
}
