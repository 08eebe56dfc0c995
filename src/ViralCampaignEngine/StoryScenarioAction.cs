/*
 * State task for a story scenario. On entry it shows the story header and back button and builds
 * the scenario. On stop it destroys the built objects.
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
	public class StoryScenarioAction : ActionTask {
		
		protected override void OnExecute()
		{
			// Unlike the part state, this state leaves the story top and the header tips as they
			// are.
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.StoryMaker.HeaderActive(true);
            SingletonMonoBehaviour<ViralCampaignMaker>.Instance.StoryMaker.BackButtonActive(true);
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.StoryMaker.MakeScenarioStart();
			
		}
		protected override void OnUpdate() {
			
		}
		protected override void OnStop()
		{
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.StoryMaker.DestroyObjects();
		}

	}
}
