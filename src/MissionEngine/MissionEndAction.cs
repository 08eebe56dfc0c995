/*
 * Leaves the mission flow: when opened from home it re-enables the home voice, disables the
 * mission scene and hides loading, or else it requests the home scene on its quest menu page.
 */
using Nordatro;
using HomeEngine;

namespace MissionEngine
{
	public class MissionEndAction : MissionActionTask
	{
		protected override void OnExecute ()
		{
			if (SingletonMonoBehaviour<MissionScene>.Instance.IsHome) {
				HomeScene.GirlVoiceEnable(true);
				SingletonMonoBehaviour<MissionScene>.Instance.SetEnable(false);
				SceneFront.TryShowLoading(false, true);
			}
			else {
				HomeScene.PageType = HomeScene.Type.QuestMenu;
				SceneManager.TrySendEvent(SceneSendKey.Home);
			}
		}
	}
}
