// Replacement for the NodeCanvas plug-in: Connection, a link from one node to another.
namespace NodeCanvas.Framework
{
	public class Connection
	{
		public Node sourceNode { get; set; }
		public Node targetNode { get; set; }
		public bool isActive = true;
	}
}
