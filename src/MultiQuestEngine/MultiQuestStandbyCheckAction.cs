/*
 * Each tick, when startFlag is off and the current state is not named Standby, sends the Standby
 * event; the name check stops it from resending once in Standby.
 */
namespace MultiQuestEngine
{
	using LegacyNodeCanvas;

	[Category("MultiQuest")]
	public class MultiQuestStandbyCheckAction : ActionTask
	{
		protected override void OnExecute ()
		{
		}

		protected override void OnUpdate ()
		{
			if (!MultiQuestSceneManager.Instance.startFlag && MultiQuestSceneManager.Instance.CurrentStateName != "Standby")
			{
				MultiQuestSceneManager.Instance.SendEvent(MultiQuestSceneManager.SceneSendKey.Standby);
			}
		}

		protected override void OnStop ()
		{
		}
	}
}
