namespace NodeCanvas.Framework{

	/// Interface for components that contain sub tasks
	public interface ISubTasksContainer {
		/// <summary>
		/// Task here resolves to NodeCanvas.Framework.Task, not System.Threading.Tasks.Task.
		/// </summary>
		Task[] GetTasks();
	}
}
