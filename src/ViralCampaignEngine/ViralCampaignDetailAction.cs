/*
 * State task for a campaign's detail view. It turns off the camera scroll root on entry. On stop
 * it hides the detail and turns the scroll root back on for the screen left behind.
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
	public class ViralCampaignDetailAction : ActionTask {
		
		protected override void OnExecute()
		{
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.CampaignMaker.CameraScrollRootEnable(false);

		}
		protected override void OnUpdate() {
			
		}
		protected override void OnStop()
		{
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.CampaignMaker.DetailEnable(false);
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.CampaignMaker.CameraScrollRootEnable(true);
		}

	}
}
