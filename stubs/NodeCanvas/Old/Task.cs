// Replacement for the NodeCanvas plug-in (older API): NodeCanvas.Task, kept for NodeCanvas.Task.EventListener.
namespace NodeCanvas
{
	public abstract class Task : NodeCanvas.Framework.Task { }
}
