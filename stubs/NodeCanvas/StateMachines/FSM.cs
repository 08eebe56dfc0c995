// Replacement for the NodeCanvas plug-in: FSM, a state machine that enters its start state, runs the current state each frame and follows its transitions.
using System.Collections.Generic;
using NodeCanvas.Framework;
using ParadoxNotion;

namespace NodeCanvas.StateMachines
{
	public class FSM : Graph
	{
		public const string CustomEventMessage = "OnCustomEvent";

		public FSMState startState { get; set; }
		public FSMState currentState { get; private set; }
		public FSMState previousState { get; private set; }
		public string currentStateName { get { return currentState != null ? currentState.name : null; } }
		public string previousStateName { get { return previousState != null ? previousState.name : null; } }
		public string lastStateName { get { return previousStateName; } }
		public override System.Type baseNodeType { get { return typeof(FSMState); } }

		public List<FSMState> states
		{
			get
			{
				var list = new List<FSMState>();
				foreach (Node n in allNodes) if (n is FSMState) list.Add((FSMState)n);
				return list;
			}
		}

		/// Adds a state running these actions; the first state added is the start state unless another is set.
		public FSMState AddState(string name, params NodeCanvas.Framework.ActionTask[] actions)
		{
			var s = new FSMState { name = name, graph = this };
			if (actions != null) s.actions.AddRange(actions);
			allNodes.Add(s);
			if (startState == null) startState = s;
			return s;
		}

		public FSMState GetStateWithName(string name)
		{
			foreach (FSMState s in states) if (s.name == name) return s;
			return null;
		}

		/// Leaves the current state and enters the given one (while the FSM runs).
		public bool EnterState(FSMState newState)
		{
			if (!isRunning || newState == null) return false;
			FSMState old = currentState;
			if (old != null)
			{
				old.Exit();
				previousState = old;
			}
			currentState = newState;
			newState.Enter();
			return true;
		}

		public FSMState TriggerState(string stateName)
		{
			FSMState s = GetStateWithName(stateName);
			return EnterState(s) ? s : null;
		}

		public bool IsStateActive(string stateName) { return currentState != null && currentState.name == stateName; }

		protected override void OnGraphStarted()
		{
			currentState = null;
			EnterState(startState);
		}

		protected override void OnGraphUpdate()
		{
			FSMState s = currentState;
			if (s == null) return;
			// An event that came since the last frame is taken before the state runs again.
			FSMState next = s.CheckTransitions(true);
			if (next != null) { EnterState(next); return; }
			s.Update();
			if (currentState != s) return;
			next = s.CheckTransitions();
			if (next != null && currentState == s) EnterState(next);
		}

		protected override void OnGraphStoped()
		{
			FSMState s = currentState;
			if (s != null) { s.Exit(); previousState = s; }
			currentState = null;
		}

		protected override void OnGraphPaused()
		{
			if (currentState != null) currentState.Pause();
		}

		/// The event goes, as the "OnCustomEvent" message, to the tasks of the current state.
		public override void SendEvent(EventData data)
		{
			if (isRunning && currentState != null) currentState.SendEvent(CustomEventMessage, data);
		}
	}
}
