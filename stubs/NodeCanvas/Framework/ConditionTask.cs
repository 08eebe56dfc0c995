// Replacement for the NodeCanvas plug-in: ConditionTask, a task that answers OnCheck, or is made true by YieldReturn from an event.
using UnityEngine;

namespace NodeCanvas.Framework
{
	public abstract class ConditionTask : Task
	{
		public bool invert;
		int yielded = -1;

		protected virtual bool OnCheck() { return true; }
		protected virtual void OnEnable() { }
		protected virtual void OnDisable() { }

		/// A value given by YieldReturn answers the next check once; otherwise OnCheck answers.
		public bool CheckCondition(Graph graph, Component agent, IBlackboard bb)
		{
			if (!Set(graph, agent, bb)) return false;
			bool result;
			if (yielded >= 0) { result = yielded == 1; yielded = -1; }
			else result = OnCheck();
			return invert ? !result : result;
		}

		/// Whether an awaited event has come and not yet been checked.
		internal bool eventCame { get { return yielded >= 0; } }

		/// Makes the condition hold (or fail) at its next check, as when an awaited event arrives.
		protected void YieldReturn(bool value) { yielded = value ? 1 : 0; }

		internal void Enable(Graph graph, Component agent, IBlackboard bb)
		{
			yielded = -1;
			if (Set(graph, agent, bb)) OnEnable();
		}

		internal void Disable()
		{
			yielded = -1;
			OnDisable();
		}
	}
}
