/*
 * Idle state between campaign screens. On entry it tears down what the maker has built for every
 * screen. Each frame it waits for the scene manager's start flag, then sends the load event for
 * the selected screen type.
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
	public class ViralCampaignStandbyAction : ActionTask {
		
		protected override void OnExecute()
		{
			// The teardown hides the campaign, login bonus and story tops, the history and the
			// detail, and destroys the built campaign and story objects. It then clears the story
			// parts, hides the story header and back button, and unloads the login bonus and
			// campaign parts, so whichever screen loads next starts from nothing.
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.CampaignTopEnable(false);
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.CampaignMaker.HistoryEnable(false);
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.LoginBonusTopEnable(false);
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.StoryTopEnable(false);
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.CampaignMaker.DestroyCampaigns();
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.CampaignMaker.DetailEnable(false);
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.StoryMaker.DestroyObjects();
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.StoryMaker.PartsClear();
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.StoryMaker.HeaderActive(false);
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.StoryMaker.BackButtonActive(false);
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.LoginBonusUI.PartsUnload();
			SingletonMonoBehaviour<ViralCampaignMaker>.Instance.CampaignMaker.Unload();
		}
		protected override void OnUpdate() {
			// Nothing happens while startFlag is false. Once it is set, the load event is sent on
			// each update this task gets while it stays in this state.
			if(SingletonMonoBehaviour<ViralCampaignSceneManager>.Instance.startFlag)
			{
				// A selected type not listed here sends nothing and leaves the state idle.
				switch (SingletonMonoBehaviour<ViralCampaignSceneManager>.Instance.selectedSceneType)
				{
				case ViralCampaignSceneManager.SelectSceneType.ViralCampaign:
					SingletonMonoBehaviour<ViralCampaignSceneManager>.Instance.SendEvent(ViralCampaignSceneManager.SceneSendKey.CampaignDataload);
					break;
				case ViralCampaignSceneManager.SelectSceneType.LoginBonus:
					SingletonMonoBehaviour<ViralCampaignSceneManager>.Instance.SendEvent(ViralCampaignSceneManager.SceneSendKey.LoginBonusDataload);
					break;
				case ViralCampaignSceneManager.SelectSceneType.Title:
					SingletonMonoBehaviour<ViralCampaignSceneManager>.Instance.SendEvent(ViralCampaignSceneManager.SceneSendKey.TitleLoad);
					break;
				case ViralCampaignSceneManager.SelectSceneType.Story:
					SingletonMonoBehaviour<ViralCampaignSceneManager>.Instance.SendEvent(ViralCampaignSceneManager.SceneSendKey.StoryLoad);
					break;
				}
			}
		}
		protected override void OnStop()
		{
		}

	}
}
