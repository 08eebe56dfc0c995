/*
 * Opens the area unlock confirmation. With no selected user area it sends UnlockCancel and stops.
 * Otherwise it loads the confirm asset for the area's texture, shows the unlock dialog and fills
 * it with the area and the unlock asset. OnUpdate ends the action in either case once the
 * coroutine finishes.
 */
namespace MultiQuestEngine
{
	using Nordatro;
	using LegacyNodeCanvas;

	[Category("MultiQuest")]
	public class MultiQuestUnlockConfirmAction : ActionTask
	{
		private System.Collections.IEnumerator setupConfirm = null;


		protected override void OnExecute ()
		{
			this.setupConfirm = this.SetupConfirm();
		}

		protected override void OnUpdate ()
		{
			if (this.setupConfirm != null && !this.setupConfirm.MoveNext()) this.setupConfirm = null;
			if (this.setupConfirm == null)
			{
				this.EndAction();
			}
		}

		protected override void OnStop ()
		{
		}


		private System.Collections.IEnumerator SetupConfirm ()
		{
			var area = MultiQuestSceneManager.Data.SelectUserArea;

			if (area == null)
			{
				MultiQuestSceneManager.State.SendEvent(MultiQuestSceneManager.SceneSendKey.UnlockCancel);
				// Ending the enumerator here makes the next MoveNext return false, so the action
				// also ends right after the cancel event.
				yield break;
			}

			var load = MultiQuestSceneManager.Asset.LoadUnlockConfirm(
				area.area.texture_id);
			while (load.MoveNext()) yield return null;

			var unlock = MultiQuestSceneManager.Instance.ListUI.MultiQuestUnlock;
			unlock.SetActive(true);

			UnityEngine.Debug.Log(area.area.name + " : " + area.area.pub_name);
			unlock.Setup(area.area, MultiQuestSceneManager.Asset.AreaUnlock());
		}
	}
}
