/*
 * State task that starts the campaign parts loading coroutine on entry and sets 20 FPS on stop. It
 * sends no event itself, so it never leaves the state on its own.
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
	public class ViralCampaignDataloadAction : ActionTask {

		protected override void OnExecute()
		{
			StartCoroutine(SingletonMonoBehaviour<ViralCampaignMaker>.Instance.CampaignMaker.PartsLoad());

		}
		protected override void OnUpdate() {
			
		}
		protected override void OnStop()
		{
			Nordatro.Setting.SetFPS(20);
		}
	}
}
