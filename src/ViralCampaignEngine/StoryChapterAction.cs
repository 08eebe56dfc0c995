/*
 * State task for the story chapter list. It builds the chapter view on entry and destroys the
 * story maker's objects on stop, so the next story screen starts empty.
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
	public class StoryChapterAction : ActionTask {
		
		protected override void OnExecute()
		{

			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.StoryMaker.MakeChapterStart();

		}
		protected override void OnUpdate() {
			
		}
		protected override void OnStop()
		{
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.StoryMaker.DestroyObjects();
		}

	}
}
