/*
 * Unlocks the selected area on the server behind a loading display and stores the returned medal
 * amount on the user. Once the coroutine has ended, each tick sends AreaReset so the areas are
 * reloaded.
 */
using Nordatro;

namespace MultiQuestEngine
{
	using LegacyNodeCanvas;

	[Category("MultiQuest")]
	public class MultiQuestUnlockSubmitAction : ActionTask
	{
		private System.Collections.IEnumerator open = null;

		protected override void OnExecute ()
		{
			SceneFront.TryShowLoading(true, true);
			this.open = this.Open();
		}

		protected override void OnUpdate ()
		{
			if (this.open != null && !this.open.MoveNext()) this.open = null;
			if (this.open == null)
			{
				MultiQuestSceneManager.Instance.SendEvent(MultiQuestSceneManager.SceneSendKey.AreaReset);
			}
		}

		protected override void OnStop ()
		{
		}


		private System.Collections.IEnumerator Open ()
		{
			var areaId = MultiQuestSceneManager.Data.SelectAreaId;

			var isApi = true;
			var result = (Model.OpenEventAreaResult)null;
			ApiCall.OpenEventArea(areaId, (Model.OpenEventAreaResult call) =>
			{
				result = call;
				isApi = false;
			});
			while (isApi) yield return null;

			// Runs only after the callback has set result, so it holds the server reply at this
			// point.
			Menu.UserManager.medal = result.medal_amount;
		}
	}
}
