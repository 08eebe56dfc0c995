/*
 * Empty base that places poll conditions in the same editor category.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Poll.Task
{
	[Category("Maken/Poll")]
	public abstract class PollConditionTask : ConditionTask
	{
	}
}
