/*
 * Reloads the player's areas from the server, then returns the scene to the area list. OnExecute
 * starts the coroutine and OnUpdate steps it each tick, sending AreaList once it has ended. OnStop
 * hides the loading display.
 */
namespace MultiQuestEngine
{
	using LegacyNodeCanvas;

	[Category("MultiQuest")]
	public class MultiQuestAreaResetAction : ActionTask
	{
		private System.Collections.IEnumerator areaReset = null;


		protected override void OnExecute ()
		{
			this.areaReset = this.AreaReset();
		}

		protected override void OnUpdate ()
		{
			if (this.areaReset != null && !this.areaReset.MoveNext()) this.areaReset = null;
			if (this.areaReset == null)
			{
				MultiQuestSceneManager.Instance.SendEvent(MultiQuestSceneManager.SceneSendKey.AreaList);
			}
		}

		protected override void OnStop ()
		{
			Nordatro.SceneFront.TryShowLoading(false, true);
		}


		private System.Collections.IEnumerator AreaReset ()
		{
			var userAreas = (Model.UserArea[])null;

			var isApi = true;
			ApiCall.GetMultiUserAreas((Model.UserAreaList call) =>
			{
				userAreas = call.user_areas;
				isApi = false;
			});
			while (isApi) yield return null;

			// Runs only after the callback has cleared isApi, so userAreas holds the response
			// before it is stored and the scroll and unlock dialog are reset.
			MultiQuestSceneManager.Data.SetUserAreas(userAreas);
			MultiQuestSceneManager.Instance.ListUI.Scroll.Reset();
			MultiQuestSceneManager.Instance.ListUI.MultiQuestUnlock.Close();
		}
	}
}
