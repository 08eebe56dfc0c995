/*
 * Prepares the ready screen behind a loading display. Entering sets the header, disables the
 * general UI collider, destroys any previous drag view, starts the ready UI's setup enumerator and
 * picks the submit tip by scene type. When that enumerator finishes, the ready root and header are
 * shown and the scene is told loading is done. Stopping hides the ready root.
 */
using Nordatro;

namespace MultiQuestEngine
{
	using LegacyNodeCanvas;
	using Global.UI;

	[Category("MultiQuest")]
	public class MultiQuestReadyAction : ActionTask
	{
		private System.Collections.IEnumerator setupReady = null;


		protected override void OnExecute ()
		{
			SceneFront.TryShowLoading(true, true);

			Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.TryAction(multi =>
			{
				multi.GeneralUI.SetHeader("討滅作戦");
				multi.GeneralUI.ColliderActive(false);
				multi.ReadyUI.DestroyDragView();
				this.setupReady = multi.ReadyUI.Setup();
			});

			Nordatro.SingletonMonoBehaviour<Manager>.TryAction(manager =>
			{
				if(MultiQuestSceneManager.Instance.sceneType == MultiQuestSceneManager.SelectSceneType.Create)
				{
					manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.MultiSubmitRecruit);
				}
				else
				{
					manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.MultiSubmitEntry);
				}
			});
		}

		protected override void OnUpdate ()
		{
			// The finishing block runs only once, because setupReady is nulled first and the guard
			// fails on later ticks.
			if (this.setupReady != null && !this.setupReady.MoveNext())
			{
				this.setupReady = null;

				Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.TryAction(multi =>
				{
					multi.ReadyUI.RootEnable(true);
					multi.GeneralUI.HeaderEnable(true);
				});

				Nordatro.SingletonMonoBehaviour<MultiQuestScene>.Instance.LoadFinish();
			}
		}

		protected override void OnStop ()
		{
			MultiQuestSceneManager.Instance.ReadyUI.RootEnable(false);
		}
	}
}
