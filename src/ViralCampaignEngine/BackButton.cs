/*
 * Handles a tap on the back button. It plays the back sound, then chooses where to go from the
 * name of the viral campaign scene manager's current state. Story screens step back one level:
 * scenario to chapter, chapter to part, and part to home. A campaign detail returns to the
 * campaign top, the title top goes to the status scene's top, and anything else goes home.
 */
using System.Collections.Generic;
using UnityEngine;
using StatusEngine;
using Data = Nordatro.Data;
using Global.ConstantData;
using Global.Enum;
using Nordatro;
using Sound = Nordatro.Sound;

namespace ViralCampaignEngine{
	public class BackButton : MonoBehaviour {

		private static Dictionary<string, int> labelSeDict; 
		//------------------------------------------------------------

		private void OnClick()
		{
			SoundController.PlaySE ( Sound.SE.TapBack );
			 #region UI_Baseシーンバナー遷移

			// State names are compared as plain strings, so a renamed state falls through to
			// default and goes home.
			switch (SingletonMonoBehaviour<ViralCampaignSceneManager>.Instance.CurrentStateName) {
				
				case "StoryScenario":
					SingletonMonoBehaviour<ViralCampaignSceneManager>.Instance.SendEvent (ViralCampaignSceneManager.SceneSendKey.StoryChapter);
					break;
					
				case "StoryChapter":
					SingletonMonoBehaviour<ViralCampaignSceneManager>.Instance.SendEvent (ViralCampaignSceneManager.SceneSendKey.StoryPart);
					break;
					
				case "StoryPart":
					SingletonMonoBehaviour<SceneManager>.Instance.SendEvent(Nordatro.SceneSendKey.Home);
					break;
		
				case "TitleTop":
					SingletonMonoBehaviour<StatusSceneManager>.Instance.SendEvent(StatusSceneManager.SceneSendKey.Top);
					break;
					
				case "CampaignDetail":
					SingletonMonoBehaviour<ViralCampaignSceneManager>.Instance.SendEvent (ViralCampaignSceneManager.SceneSendKey.CampaignTop);
					break;
					
				case "CampaignTop":
					// CampaignTop and unmatched states go home through the static TrySendEvent,
					// while StoryPart sends Home through the SceneManager instance.
					SceneManager.TrySendEvent(Nordatro.SceneSendKey.Home);
					break;
					
				default:
					SceneManager.TrySendEvent (Nordatro.SceneSendKey.Home);
					break;
			}
			#endregion
		}
	}
}
