/*
 * State task for the story part list, the top level of the story screens. On entry it shows the
 * story top, header and back button, and builds the parts. It then reports that loading has
 * finished and sets the header tips to the story tips. On stop it destroys the built objects.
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
	public class StoryPartAction : ActionTask {
		
		protected override void OnExecute()
		{
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.StoryTopEnable(true);
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.StoryMaker.HeaderActive(true);
            SingletonMonoBehaviour<ViralCampaignMaker>.Instance.StoryMaker.BackButtonActive(true);
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.StoryMaker.MakePartStart();
			SingletonMonoBehaviour<ViralCampaignScene>.Instance.LoadFinish();
			SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager => {
				 manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.Story);
			});
		}
		protected override void OnUpdate() {
			
		}
		protected override void OnStop()
		{
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.StoryMaker.DestroyObjects();
		}

	}
}
