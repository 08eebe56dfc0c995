/*
 * Shows the numbers UI and sets the number-entry header tip when the state begins, and hides the
 * UI again when it stops; updates do nothing.
 */
using Nordatro;

namespace MultiQuestEngine
{
	using LegacyNodeCanvas;
	using Global.UI;

	[Category("MultiQuest")]
	public class MultiQuestNumbersAction : ActionTask
	{
		protected override void OnExecute ()
		{
			MultiQuestSceneManager.Instance.NumbersUI.RootEnable(true);

			Nordatro.SingletonMonoBehaviour<Manager>.TryAction(manager =>
			{
				manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.MultiNumberEntry);
			});
		}

		protected override void OnUpdate ()
		{
			
		}

		protected override void OnStop ()
		{
			MultiQuestSceneManager.Instance.NumbersUI.RootEnable(false);
		}
	}
}
