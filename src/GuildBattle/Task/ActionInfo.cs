/*
 * NodeCanvas action labelled Info. It only runs the base execute, which does nothing.
 */
namespace GuildBattle.Task
{
	public class ActionInfo : GuildBattleActionTask
	{
		protected override string info
		{ get { return "Info"; } }

		protected override void OnExecute()
		{
			base.OnExecute();
		}
	}
}
