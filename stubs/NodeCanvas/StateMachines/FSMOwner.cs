// Replacement for the NodeCanvas plug-in: FSMOwner, the component that runs an FSM on its GameObject (started on Start, updated every frame) and forwards events to it.
using NodeCanvas.Framework;
using ParadoxNotion;
using UnityEngine;

namespace NodeCanvas.StateMachines
{
	public class FSMOwner : MonoBehaviour
	{
		[SerializeField] FSM _graph;
		IBlackboard _blackboard;

		/// The state machine this owner runs. In Unity it comes from a scene asset; here the host builds it (FSM.AddState ...).
		public FSM graph { get { return _graph; } set { _graph = value; } }
		public FSM behaviour { get { return _graph; } set { _graph = value; } }

		/// The Blackboard on the same GameObject (added when there is none), unless one was set.
		public IBlackboard blackboard
		{
			get
			{
				if (_blackboard == null && gameObject != null)
					_blackboard = GetComponent<Blackboard>() ?? gameObject.AddComponent<Blackboard>();
				return _blackboard;
			}
			set { _blackboard = value; }
		}

		public bool isRunning { get { return _graph != null && _graph.isRunning; } }
		public bool isPaused { get { return _graph != null && _graph.isPaused; } }
		public FSMState currentState { get { return _graph != null ? _graph.currentState : null; } }
		public string currentStateName { get { return _graph != null ? _graph.currentStateName : null; } }
		public string previousStateName { get { return _graph != null ? _graph.previousStateName : null; } }
		public string lastStateName { get { return previousStateName; } }

		public void StartBehaviour()
		{
			if (_graph == null) return;
			if (string.IsNullOrEmpty(_graph.name)) _graph.name = name;
			_graph.StartGraph(this, blackboard);
		}

		public void StopBehaviour() { if (_graph != null) _graph.Stop(); }
		public void PauseBehaviour() { if (_graph != null) _graph.Pause(); }

		public void SendEvent(string eventName) { SendEvent(new EventData(eventName)); }
		public void SendEvent<T>(string eventName, T eventValue) { SendEvent(new EventData<T>(eventName, eventValue)); }
		public void SendEvent(EventData eventData) { if (_graph != null) _graph.SendEvent(eventData); }

		public FSMState TriggerState(string stateName) { return _graph != null ? _graph.TriggerState(stateName) : null; }
		public bool IsStateActive(string stateName) { return _graph != null && _graph.IsStateActive(stateName); }

		void Start() { if (_graph != null && !_graph.isRunning) StartBehaviour(); }
		void Update() { if (_graph != null) _graph.UpdateGraph(); }
		void OnDestroy() { StopBehaviour(); }
	}
}
