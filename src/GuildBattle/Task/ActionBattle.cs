/*
 * NodeCanvas action labelled Battle. It only runs the base execute, which does nothing.
 */
namespace GuildBattle.Task
{
	public class ActionBattle : GuildBattleActionTask
	{
		protected override string info
		{ get { return "Battle"; } }

		protected override void OnExecute()
		{
			base.OnExecute();
		}
	}
}
