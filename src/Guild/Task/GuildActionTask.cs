/*
 * Base for guild actions: executing one registers its overridable OnBack as the menu's back
 * action.
 */
using ParadoxNotion.Design;
using NodeCanvas.Framework;

namespace Guild.Task
{
	[Category("Maken/GuildPortal")]
	public abstract class GuildActionTask : ActionTask
	{
		protected override void OnExecute ()
		{
			GuildManager.Front.Menu.SetBackAction (OnBack);
		}

		protected virtual void OnBack ()
		{

		}
	}
}
