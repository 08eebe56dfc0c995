/*
 * Base for guild battle actions. It places them under one editor category and gives empty
 * OnExecute and OnBack defaults.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace GuildBattle.Task
{
	[Category("Maken/GuildBattle")]
	public abstract class GuildBattleActionTask : ActionTask
	{
		protected override void OnExecute()
		{ }

		protected virtual void OnBack()
		{ }
	}
}
