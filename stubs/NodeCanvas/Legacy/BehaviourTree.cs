// Replacement for the NodeCanvas plug-in (the copy renamed LegacyNodeCanvas): BehaviourTree (named by the scripts, never run by them).
namespace LegacyNodeCanvas.BehaviourTrees
{
	public class BehaviourTree : NodeCanvas.Framework.Graph { }
}
