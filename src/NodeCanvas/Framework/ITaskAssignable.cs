namespace NodeCanvas.Framework{
	
	///Is implemented by any class that can have a reference to an action
	public interface ITaskAssignable
	{
		///The reference
		Task task {get;set;}
	}
}
