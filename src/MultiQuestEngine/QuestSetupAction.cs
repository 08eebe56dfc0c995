/*
 * Entering shows the quest list and runs its Setup; updating and stopping do nothing.
 */
namespace MultiQuestEngine
{
	using LegacyNodeCanvas;

	[Category("MultiQuest")]
	public class QuestSetupAction : ActionTask
	{
		protected override void OnExecute ()
		{
			MultiQuestSceneManager.Instance.QuestListUI.SetActive(true);
			MultiQuestSceneManager.Instance.QuestListUI.Setup();
		}

		protected override void OnUpdate ()
		{
			
		}

		protected override void OnStop ()
		{

		}
	}
}
