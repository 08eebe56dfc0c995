// Replacement for the NodeCanvas plug-in (the copy renamed LegacyNodeCanvas): ActionTask, run like NodeCanvas.Framework.ActionTask.
namespace LegacyNodeCanvas
{
	public abstract class ActionTask : NodeCanvas.Framework.ActionTask { }
}
