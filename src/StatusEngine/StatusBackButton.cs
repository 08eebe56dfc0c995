/*
 * Maps the back button to a scene event using the status scene's current state. The title top goes
 * home. The device-change and battle-record screens return to the status top. Any other state
 * clears startFlag and sends Standby.
 */
using UnityEngine;
using Nordatro;

namespace StatusEngine
{
	public class StatusBackButton : MonoBehaviour 
	{
		void OnClick()
		{
			SingletonMonoBehaviour<StatusSceneManager>.TryAction (manager => {
                switch (manager.CurrentStateName)
                {
                    case "TitleTop":
                        SingletonMonoBehaviour<Nordatro.SceneManager>.Instance.SendEvent(Nordatro.SceneSendKey.Home);
                        break;
                    case "DeviceChangeIntro":
                        SingletonMonoBehaviour<StatusSceneManager>.Instance.SendEvent(StatusSceneManager.SceneSendKey.Top);
                        break;
                    case "DeviceChangeResult":
                        SingletonMonoBehaviour<StatusSceneManager>.Instance.SendEvent(StatusSceneManager.SceneSendKey.Top);
                        break;
                    case "BattleRecord":
                        SingletonMonoBehaviour<StatusSceneManager>.Instance.SendEvent(StatusSceneManager.SceneSendKey.Top);
                        break;
                    default:
				        // startFlag is cleared before Standby is sent, whereas StartStatus sets it
				        // after sending Standby.
				        SingletonMonoBehaviour<StatusSceneManager>.Instance.startFlag = false;
                        SingletonMonoBehaviour<StatusSceneManager>.Instance.SendEvent(StatusSceneManager.SceneSendKey.Standby);
                        break;
                }
            });
		}
	}
}
