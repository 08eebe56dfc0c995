// Replacement for the NodeCanvas plug-in (the copy renamed LegacyNodeCanvas): Node, with the hooks a custom node overrides.
using System;
using UnityEngine;

namespace LegacyNodeCanvas
{
	public abstract class Node : NodeCanvas.Framework.Node
	{
		public virtual int maxInConnections { get { return -1; } }
		public virtual int maxOutConnections { get { return -1; } }
		public virtual Type outConnectionType { get { return typeof(ConditionalConnection); } }

		protected virtual Status OnExecute(Component agent, Blackboard blackboard) { return Status.Success; }
		protected virtual void OnReset() { }
		public virtual void OnChildConnected(int portIndex) { }
		public virtual void OnChildDisconnected(int portIndex) { }
		public virtual void OnGraphStarted() { }
		public virtual void OnGraphPaused() { }
		public virtual void OnGraphStoped() { }
	}
}
