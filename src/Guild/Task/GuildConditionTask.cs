/*
 * Empty base that puts guild condition tasks under one shared editor category.
 */
using ParadoxNotion.Design;
using NodeCanvas.Framework;

namespace Guild.Task
{
	[Category("Maken/GuildPortal")]
	public abstract class GuildConditionTask : ConditionTask
	{

	}
}
