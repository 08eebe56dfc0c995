/*
 * Fetches the user's areas from the server again, stores them in Data, resets the event list
 * scroll and closes the unlock dialog, then ends. Unlike ActionAreaLoad, it does not reload area
 * banners. OnStop hides the loading indicator.
 */
using System.Collections;
using Nordatro;

namespace EventQuestEngine.Task
{
	public class ActionAreaReset : EventQuestActionTask
	{
		private IEnumerator listReset;
		protected override string info
		{
			get { return "AreaReset"; }
		}

		protected override void OnExecute ()
		{
			listReset = ListReset();
		}
		protected override void OnUpdate () {
			if (listReset != null && !listReset.MoveNext())
			{
				listReset = null;
			}
			if (listReset == null)
			{
				EndAction();
			}
		}
		protected override void OnStop()
		{
			SceneFront.TryShowLoading(false);
		}
		private IEnumerator ListReset()
		{
			Model.UserArea[] userAreas = null;
			bool isApi = true;
			ApiCall.GetEventUserAreas(call => {
				userAreas = call.user_areas;
				isApi = false;
			});
			while (isApi) { yield return null; }
			EventQuestScene.Data.SetUserAreas(userAreas);
			EventQuestScene.UI.EventList.Scroll.Reset();
			EventQuestScene.Front.EventUnlock.Close();
		}
	}
}
