/*
 * Shows the matching UI while this state is active. Entering sets the UI up, enables its root and
 * picks the header tip by scene type: recruit-wait for Create and entry-wait otherwise. Stopping
 * disables and destroys the UI and restores the header text.
 */
using Global.UI;
using Nordatro;

namespace MultiQuestEngine
{
	using LegacyNodeCanvas;

	[Category("MultiQuest")]
	public class MultiQuestMatchingAction : ActionTask
	{
		protected override void OnExecute ()
		{
			MultiQuestSceneManager.Instance.MatchingUI.Setup();
			MultiQuestSceneManager.Instance.MatchingUI.RootEnable(true);

			Nordatro.SingletonMonoBehaviour<Manager>.TryAction(manager =>
			{
				if(MultiQuestSceneManager.Instance.sceneType == MultiQuestSceneManager.SelectSceneType.Create)
				{
					manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.MultiWaitRecruit);
				}
				else
				{
					manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.MultiWaitEntry);
				}
			});
		}

		protected override void OnUpdate ()
		{
			
		}

		protected override void OnStop ()
		{
			MultiQuestSceneManager.Instance.MatchingUI.RootEnable(false);
			MultiQuestSceneManager.Instance.MatchingUI.Destroy();
			MultiQuestSceneManager.Instance.GeneralUI.SetHeader("討滅作戦");
		}
	}
}
