// Replacement for the NodeCanvas plug-in (the copy renamed LegacyNodeCanvas): Blackboard, the same component as NodeCanvas.Framework.Blackboard.
namespace LegacyNodeCanvas
{
	public class Blackboard : NodeCanvas.Framework.Blackboard { }
}
