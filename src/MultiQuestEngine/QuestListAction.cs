/*
 * Shows the quest list while this state is active. Entering hides the loading display, shows the
 * list and sets the quest-select header tip, and leaving hides the list.
 */
using Nordatro;
using Global.UI;

namespace MultiQuestEngine
{
	using LegacyNodeCanvas;

	[Category("MultiQuest")]
	public class QuestListAction : ActionTask
	{
		protected override void OnExecute ()
		{
			SceneFront.TryShowLoading(false, true);
			MultiQuestSceneManager.Instance.QuestListUI.SetActive(true);
			Nordatro.SingletonMonoBehaviour<Manager>.TryAction(manager =>
			{
				manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.MultiQuestSelect);
			});

		}

		protected override void OnUpdate ()
		{
			
		}

		protected override void OnStop ()
		{
            MultiQuestSceneManager.Instance.QuestListUI.SetActive(false);
        }
    }
}
