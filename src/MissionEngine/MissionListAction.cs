/*
 * Shows the mission list, either re-showing a built one or building it from loaded data, and sets
 * the header tips. It then fades out the receiver overlay. Finally it forwards to Finish when a
 * confirmation is pending, or hides loading and plays the mission music.
 */
using LegacyNodeCanvas;
using Nordatro;

using System.Collections;
using System.Collections.Generic;

namespace MissionEngine
{
	public class MissionListAction : MissionActionTask
	{
		protected override void OnExecute ()
		{
			StartCoroutine(MissionList());
		}
		
		
		private IEnumerator MissionList()
		{
			MissionScene.UI.Confirm.SetActive(false);
			
			// A built list only needs showing, so loading is hidden at once; the build path keeps
			// loading visible until the end.
			if (MissionScene.UI.Mission.Prefabricated) {
				MissionScene.UI.Mission.SetActive(true);
				SceneFront.TryShowLoading(false, true);
			}
			else {
				var missions = MissionScene.Data.Missions;
				
				MissionScene.UI.Header.SetActive(true);
				MissionScene.UI.Mission.SetActive(true);
				MissionScene.UI.Mission.Make(missions);
			}
			
			SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager => {
				manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.Mission);
			});
			
			if (MissionScene.UI.Receiver.IsActive) {
				bool isTween = true;
				// Fades alpha to 0 over 0.3 and waits for the completion callback before hiding
				// the receiver.
				MissionScene.UI.Receiver.TweenAlpha(0f, 0.3f, () => { isTween = false; });
				while (isTween) { yield return null; }
				MissionScene.UI.Receiver.SetActive(false);
			}
			
			yield return null;
			
			// When a confirmation is pending, Finish is sent and loading stays shown for the next
			// step.
			if (MissionScene.Data.CheckConfirm()) {
				state.SendEvent(MissionSendKey.Finish);
			}
			else {
				SceneFront.TryShowLoading(false, true);
				SoundController.PlayBGM(Nordatro.Sound.BGM.Mission);
			}
		}
	}
}
