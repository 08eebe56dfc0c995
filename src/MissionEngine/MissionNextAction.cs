/*
 * Runs after a result. It unloads assets and marks the confirm as confirmed. If another
 * confirmation is pending, it fades out the receiver and sends Finish; otherwise it refreshes the
 * user data, destroys the list views, clears the data and ends.
 */
using LegacyNodeCanvas;
using Nordatro;

using System.Collections;

namespace MissionEngine
{
	public class MissionNextAction : MissionActionTask
	{
		protected override void OnExecute ()
		{
			StartCoroutine(MissionNext());
		}
		
		
		private IEnumerator MissionNext()
		{
			var unload = MissionScene.Asset.Unload();
			while (unload.MoveNext()) { yield return null; }
			
			MissionScene.Data.Confirm.Confirmed = true;
			
			SceneFront.TryShowLoading(true, true);
			
			if (MissionScene.Data.CheckConfirm()) {
				
				bool isTween = true;
				MissionScene.UI.Receiver.TweenAlpha(0f, 0.5f, () => { isTween = false; });
				while (isTween) { yield return null; }
				
				state.SendEvent(MissionSendKey.Finish);
			}
			else {
				Model.MyData myData = null;
				
				// The request is started before the cleanup, so it can complete meanwhile; the
				// loop below then waits for myData.
				ApiCall.GetMyData(data => myData = data);
				
				MissionScene.UI.Mission.DestroyScrollView();
				MissionScene.UI.Deck.DestroyScrollView();
				
				MissionScene.Data.Clear();
				
				while (myData == null) { yield return null; }
				
				Menu.UserManager.SetMyData(myData);
				
				EndAction();
			}
		}
	}
}
