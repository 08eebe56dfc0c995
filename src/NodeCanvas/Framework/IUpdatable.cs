namespace NodeCanvas.Framework{

	///Is implemented by the graph component. Action Components that implement IUpdatable Update function get called during graph update
	public interface IUpdatable {
		/// <summary>
		/// On a MonoBehaviour this name is also Unity's per-frame Update message, so Unity calls it
		/// too.
		/// </summary>
		void Update();
	}
}
