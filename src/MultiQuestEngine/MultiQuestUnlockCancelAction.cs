/*
 * Sends the AreaList event on every tick while active, returning the scene to the area list.
 */
namespace MultiQuestEngine
{
	using LegacyNodeCanvas;

	[Category("MultiQuest")]
	public class MultiQuestUnlockCancelAction : ActionTask
	{
		protected override void OnExecute ()
		{
		}

		protected override void OnUpdate ()
		{
			MultiQuestSceneManager.Instance.SendEvent(MultiQuestSceneManager.SceneSendKey.AreaList);
		}

		protected override void OnStop ()
		{
		}
	}
}
