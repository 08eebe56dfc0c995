/*
 * State task for the campaign top. On entry it calls SetLoading(true), reports that loading has
 * finished, shows the top with the history hidden and builds the campaign objects. It then hides
 * the loading display, shows the serial tutorial popup, and sets the header to Home with the
 * campaign tips. On stop it destroys the campaign objects.
 */
using Nordatro;
using System;
using UnityEngine;
using LegacyNodeCanvas;
using LegacyNodeCanvas.Tasks.Actions;
using SensorToy;
using ViralCampaignEngine;
using Global.UI;
using Global.ConstantData;

namespace ViralCampaignEngine
{
	[Category("ViralCampaign")]
	public class ViralCampaignTopAction : ActionTask {
		
		protected override void OnExecute()
		{
			SceneManager.SetLoading (true);
			SingletonMonoBehaviour<ViralCampaignScene>.Instance.LoadFinish();
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.CampaignMaker.TopEnable(true);
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.CampaignMaker.HistoryEnable(false);
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.CampaignTopEnable(true);
			// Campaign objects are built after the top is enabled and destroyed on stop, so each
			// visit to this state builds them again.
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.CampaignMaker.MakeCampaignObjects();
			SceneFront.TryShowLoading (false, true);
			SingletonMonoBehaviour<SceneFront>.TryAction (front =>{
				front.PopupTutorial.Show(PopupTutorial.Type.tutorial_popup_serial);
			});
			SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager => {
				manager.HeaderButton.ActiveLabel(HeaderLabel.Home);
				manager.HeaderText.SetTips (Nordatro.Data.HeaderTips.Campaign);
			});
		}
		protected override void OnUpdate() {
			
		}
		protected override void OnStop()
		{
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.CampaignMaker.DestroyCampaigns();
		}

	}
}
