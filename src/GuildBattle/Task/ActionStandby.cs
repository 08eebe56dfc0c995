/*
 * While this action runs, the guild battle UI stays hidden. The action ends once a load has
 * started, and stopping it turns the UI back on.
 */
using NodeCanvas.Framework;

namespace GuildBattle.Task
{
	public class ActionStandby : GuildBattleActionTask
	{
		protected override string info
		{ get { return "Standby"; } }

		protected override void OnExecute()
		{
			base.OnExecute();
			GuildBattleManager.UI.SetActive(false);
		}

		protected override void OnUpdate()
		{
			if (GuildBattleManager.Scene.IsLoad)
				EndAction();
		}

		protected override void OnStop()
		{
			GuildBattleManager.UI.SetActive(true);
		}
	}
}
