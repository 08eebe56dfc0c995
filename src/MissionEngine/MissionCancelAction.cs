/*
 * Cancels the selected mission when it is still running, waits for the server reply and queues its
 * notification, then destroys the mission list view and clears mission data before ending.
 */
using Nordatro;

using System.Collections;

namespace MissionEngine
{
	public class MissionCancelAction : MissionActionTask
	{
		protected override void OnExecute ()
		{
			SceneFront.TryShowLoading(true, true);
			
			StartCoroutine(MissionCancel());
		}
		
		
		private IEnumerator MissionCancel()
		{
			var mission = MissionScene.Data.FindMission(state.MissionId);
			
			if (mission != null && mission.Running) {
				
				Model.HuntSession session = null;
				ApiCall.CancelHunt(mission.SessionID,call => { session = call; });
				
				// The callback sets session, and the coroutine yields every frame until that has
				// happened.
				while (session == null) { yield return null; }
				
				Notification.Add(session.notification);
			}
			
			MissionScene.UI.Mission.DestroyScrollView();
			
			MissionScene.Data.Clear();
			
			EndAction();
		}
	}
}
