// Replacement for the NodeCanvas plug-in (the copy renamed LegacyNodeCanvas): Task, kept for LegacyNodeCanvas.Task.EventListener.
namespace LegacyNodeCanvas
{
	public abstract class Task : NodeCanvas.Framework.Task { }
}
