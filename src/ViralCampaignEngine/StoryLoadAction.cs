/*
 * State task that starts story loading on entry and sets 20 FPS when the state stops. It sends no
 * event of its own.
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
	[Category("Story")]
	public class StoryLoadAction : ActionTask {
		
		protected override void OnExecute()
		{

			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.StoryMaker.LoadStart();

		}
		protected override void OnUpdate() {
			
		}
		protected override void OnStop()
		{
			Nordatro.Setting.SetFPS (20);
		}

	}
}
