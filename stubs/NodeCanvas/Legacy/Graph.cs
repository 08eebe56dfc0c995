// Replacement for the NodeCanvas plug-in (the copy renamed LegacyNodeCanvas): Graph, the base that custom systems such as MySystem derive from.
namespace LegacyNodeCanvas
{
	public abstract class Graph : NodeCanvas.Framework.Graph { }
}
