// Replacement for the NodeCanvas plug-in: BehaviourTree (named by the scripts, never run by them).
namespace NodeCanvas.BehaviourTrees
{
	public class BehaviourTree : NodeCanvas.Framework.Graph { }
}
