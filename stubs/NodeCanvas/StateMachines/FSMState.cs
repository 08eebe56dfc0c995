// Replacement for the NodeCanvas plug-in: FSMState, a state that runs its action tasks (in parallel) and owns its outgoing transitions; it may hold a nested graph.
using System.Collections.Generic;
using NodeCanvas.Framework;
using ParadoxNotion;

namespace NodeCanvas.StateMachines
{
	public class FSMState : Node, IGraphAssignable
	{
		public List<NodeCanvas.Framework.ActionTask> actions = new List<NodeCanvas.Framework.ActionTask>();
		readonly HashSet<NodeCanvas.Framework.ActionTask> finished = new HashSet<NodeCanvas.Framework.ActionTask>();

		/// A graph started when the state is entered, updated with it and stopped when it is left.
		public Graph nestedGraph { get; set; }
		public Status status { get; private set; }
		public FSM fsm { get { return graph as FSM; } }

		public FSMState() { status = Status.Resting; }

		/// Adds a transition to target; a null condition is taken once all the actions have ended.
		public FSMConnection AddTransition(NodeCanvas.Framework.ConditionTask condition, FSMState target)
		{
			var c = new FSMConnection { sourceNode = this, targetNode = target, condition = condition };
			outConnections.Add(c);
			return c;
		}

		bool isCurrent { get { return fsm != null && fsm.currentState == this; } }

		internal void Enter()
		{
			status = Status.Running;
			finished.Clear();
			foreach (Connection c in outConnections.ToArray())
			{
				var t = c as FSMConnection;
				if (t != null && t.condition != null) t.condition.Enable(graph, graph.agent, graph.blackboard);
			}
			if (nestedGraph != null) nestedGraph.StartGraph(graph.agent, graph.blackboard);
			RunActions(true);
		}

		internal void Update()
		{
			if (nestedGraph != null) nestedGraph.UpdateGraph();
			if (isCurrent && status == Status.Running) RunActions(false);
		}

		/// Starts the actions (on entering) or updates those still running; the state is done when none is.
		void RunActions(bool entering)
		{
			foreach (var a in actions.ToArray())
			{
				if (!isCurrent) return;
				if (a == null || finished.Contains(a)) continue;
				if (!entering && !a.isRunning) { finished.Add(a); continue; }
				// As a frame loop goes on with its next component, a throw is logged and the state's other actions still run.
				try { a.ExecuteAction(graph, graph.agent, graph.blackboard); }
				catch (System.Exception e) { UnityEngine.Debug.LogException(e); }
				if (!a.isRunning) finished.Add(a);
			}
			if (isCurrent && finished.Count >= actions.Count) status = Status.Success;
		}

		/// The target of the first transition that may be taken now (only those whose awaited event has come, when
		/// events), or null.
		internal FSMState CheckTransitions(bool events = false)
		{
			foreach (Connection c in outConnections.ToArray())
			{
				var t = c as FSMConnection;
				if (t == null || !t.isActive || !isCurrent || events && (t.condition == null || !t.condition.eventCame)) continue;
				if (t.condition == null ? status != Status.Running : t.condition.CheckCondition(graph, graph.agent, graph.blackboard))
					return t.targetNode as FSMState;
			}
			return null;
		}

		internal void Exit()
		{
			foreach (var a in actions.ToArray()) if (a != null && a.isRunning) a.EndAction((bool?)null);
			foreach (Connection c in outConnections.ToArray())
			{
				var t = c as FSMConnection;
				if (t != null && t.condition != null) t.condition.Disable();
			}
			if (nestedGraph != null) nestedGraph.Stop();
			status = Status.Resting;
		}

		internal void Pause()
		{
			foreach (var a in actions.ToArray()) if (a != null && a.isRunning) a.PauseAction();
			if (nestedGraph != null) nestedGraph.Pause();
		}

		/// Gives the event to the running actions, to the conditions of the transitions and to the nested graph.
		internal void SendEvent(string message, EventData data)
		{
			foreach (var a in actions.ToArray()) if (a != null && a.isRunning) a.ReceiveEvent(message, data);
			foreach (Connection c in outConnections.ToArray())
			{
				var t = c as FSMConnection;
				if (t != null && t.condition != null && isCurrent) t.condition.ReceiveEvent(message, data);
			}
			if (nestedGraph != null && nestedGraph.isRunning) nestedGraph.SendEvent(data);
		}
	}
}
