using NodeCanvas.Framework;

namespace NodeCanvas.Framework{
	
	///Is implemented by any class that can have a reference to a nested graph
	public interface IGraphAssignable
	{
		/// <summary>
		/// Settable, so the nested graph can be swapped from outside.
		/// </summary>
		Graph nestedGraph {get; set;}
	}
}
