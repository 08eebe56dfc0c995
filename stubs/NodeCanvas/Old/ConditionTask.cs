// Replacement for the NodeCanvas plug-in (older API): NodeCanvas.ConditionTask, checked like NodeCanvas.Framework.ConditionTask.
namespace NodeCanvas
{
	public abstract class ConditionTask : NodeCanvas.Framework.ConditionTask { }
}
