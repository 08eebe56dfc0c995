/*
 * Routes onward from the select state. Each tick stores in the static IsFriend flag whether the
 * player is joining a friend quest. It then changes state by scene type: Create goes to AreaLoad
 * and Join goes to Ready, while any other type stays here.
 */
using Nordatro;

namespace MultiQuestEngine
{
	using LegacyNodeCanvas;

	[Category("MultiQuest")]
	public class MultiQuestSelectAction : ActionTask
	{
		protected override void OnExecute()
		{
			SceneManager.SetLoading(true);
			MultiQuestSceneManager.Instance.GeneralUI.SetHeader("討滅作戦");
		}

		protected override void OnUpdate()
		{
			MultiQuestSceneManager.TryAction(manager =>
			{
				MultiQuestSceneManager.IsFriend =
					(manager.selectedQuestType == MultiQuestSceneManager.SelectQuestType.Friend &&
						manager.sceneType == MultiQuestSceneManager.SelectSceneType.Join);

				switch (manager.sceneType)
				{
					case MultiQuestSceneManager.SelectSceneType.Create:
						manager.StateChange(MultiQuestSceneManager.SceneSendKey.AreaLoad);
						break;
					case MultiQuestSceneManager.SelectSceneType.Join:
						manager.StateChange(MultiQuestSceneManager.SceneSendKey.Ready);
						break;
				}
			});
		}

		protected override void OnStop()
		{
		}
	}
}
