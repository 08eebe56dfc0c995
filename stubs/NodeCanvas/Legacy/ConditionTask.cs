// Replacement for the NodeCanvas plug-in (the copy renamed LegacyNodeCanvas): ConditionTask, checked like NodeCanvas.Framework.ConditionTask.
namespace LegacyNodeCanvas
{
	public abstract class ConditionTask : NodeCanvas.Framework.ConditionTask { }
}
