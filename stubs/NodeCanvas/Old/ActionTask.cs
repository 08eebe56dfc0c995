// Replacement for the NodeCanvas plug-in (older API): NodeCanvas.ActionTask, run like NodeCanvas.Framework.ActionTask.
namespace NodeCanvas
{
	public abstract class ActionTask : NodeCanvas.Framework.ActionTask { }
}
