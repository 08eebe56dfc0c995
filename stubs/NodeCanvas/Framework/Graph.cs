// Replacement for the NodeCanvas plug-in: Graph, the base of the state machines (start, update each frame, stop, events, nested graphs).
using System;
using System.Collections.Generic;
using ParadoxNotion;
using UnityEngine;

namespace NodeCanvas.Framework
{
	public abstract class Graph
	{
		public string name;
		public List<Node> allNodes = new List<Node>();

		public Component agent { get; private set; }
		public IBlackboard blackboard { get; set; }
		public bool isRunning { get; private set; }
		public bool isPaused { get; private set; }
		public float elapsedTime { get; private set; }
		public virtual Type baseNodeType { get { return typeof(Node); } }

		protected virtual void OnGraphStarted() { }
		protected virtual void OnGraphUpdate() { }
		protected virtual void OnGraphStoped() { }
		protected virtual void OnGraphPaused() { }

		public void StartGraph(Component agent, IBlackboard blackboard)
		{
			if (isRunning) { if (isPaused) { isPaused = false; } return; }
			this.agent = agent;
			this.blackboard = blackboard;
			isRunning = true;
			isPaused = false;
			elapsedTime = 0f;
			OnGraphStarted();
		}

		/// One frame of the graph.
		public void UpdateGraph()
		{
			if (!isRunning || isPaused) return;
			elapsedTime += Time.deltaTime;
			OnGraphUpdate();
		}

		public void Stop()
		{
			if (!isRunning) return;
			isRunning = false;
			isPaused = false;
			OnGraphStoped();
		}

		public void Pause()
		{
			if (!isRunning || isPaused) return;
			isPaused = true;
			OnGraphPaused();
		}

		/// Hands an event to the tasks that are active now; the state machine overrides it.
		public virtual void SendEvent(EventData data) { }

		/// The graphs that this graph's nodes hold (IGraphAssignable), and theirs when recursive.
		public List<T> GetAllNestedGraphs<T>(bool recursive = true) where T : Graph
		{
			var list = new List<T>();
			foreach (Node n in allNodes)
			{
				IGraphAssignable a = n as IGraphAssignable;
				if (a == null || a.nestedGraph == null) continue;
				if (a.nestedGraph is T) list.Add((T)a.nestedGraph);
				if (recursive) list.AddRange(a.nestedGraph.GetAllNestedGraphs<T>(true));
			}
			return list;
		}

		public override string ToString() { return name; }
	}
}
