// Replacement for the NodeCanvas plug-in: Node, an element of a graph with its outgoing connections.
using System.Collections.Generic;

namespace NodeCanvas.Framework
{
	public abstract class Node
	{
		public string name;
		public Graph graph { get; internal set; }
		public List<Connection> outConnections = new List<Connection>();
		public override string ToString() { return name; }
	}
}
