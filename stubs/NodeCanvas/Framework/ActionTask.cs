// Replacement for the NodeCanvas plug-in: ActionTask, a task that runs from OnExecute, is updated every frame, and ends with EndAction.
using UnityEngine;

namespace NodeCanvas.Framework
{
	public abstract class ActionTask : Task
	{
		Status status = Status.Resting;

		public bool isRunning { get; private set; }
		public bool isPaused { get; private set; }
		public float elapsedTime { get; private set; }

		protected virtual void OnExecute() { }
		protected virtual void OnUpdate() { }
		protected virtual void OnStop() { }
		protected virtual void OnPause() { }

		/// The first call starts the action (OnExecute); later calls, one a frame, update it (OnUpdate) until it ends.
		/// Returns Running while it goes on, then Success or Failure.
		public Status ExecuteAction(Graph graph, Component agent, IBlackboard bb)
		{
			if (!isRunning)
			{
				if (!Set(graph, agent, bb)) return status = Status.Failure;
				isRunning = true;
				isPaused = false;
				elapsedTime = 0f;
				status = Status.Running;
				OnExecute();
				return status;
			}
			if (isPaused) { isPaused = false; }
			elapsedTime += Time.deltaTime;
			OnUpdate();
			return status;
		}

		public void EndAction() { EndAction((bool?)true); }
		public void EndAction(bool success) { EndAction((bool?)success); }

		/// Ends the action with success or failure; null stops it from outside (the state was left). OnStop is called each time.
		public void EndAction(bool? success)
		{
			if (!isRunning) return;
			isRunning = false;
			isPaused = false;
			status = success == true ? Status.Success : success == false ? Status.Failure : Status.Resting;
			OnStop();
		}

		public void PauseAction()
		{
			if (!isRunning || isPaused) return;
			isPaused = true;
			OnPause();
		}
	}
}
