namespace NodeCanvas.Framework{

	///Implement this on sub class of BBParameter to register "children" BBParameters inside that sub class so that they get variable assigned if the sub BBParameter has variable assigned in the same manner.
	public interface ISubParametersContainer{
		/// <summary>
		/// Returns the child parameters that receive the same variable binding as this parameter.
		/// </summary>
		BBParameter[] GetIncludeParseParameters();
	}
}
