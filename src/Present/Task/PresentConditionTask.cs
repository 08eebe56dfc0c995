/*
 * Empty base that groups the scene's condition tasks under the same editor category.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Present.Task
{
	[Category("Maken/Present")]
	public abstract class PresentConditionTask : ConditionTask
	{
	}
}
