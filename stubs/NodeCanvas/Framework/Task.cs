// Replacement for the NodeCanvas plug-in: Task, the base of action and condition tasks (agent, blackboard, parameters, events).
using System;
using System.Collections;
using System.Reflection;
using ParadoxNotion;
using UnityEngine;

namespace NodeCanvas.Framework
{
	public abstract class Task
	{
		/// Names the methods (e.g. "OnCustomEvent") that receive the events sent to the graph while the task is active.
		[AttributeUsage(AttributeTargets.Class, Inherited = true)]
		public class EventReceiverAttribute : Attribute
		{
			public readonly string[] eventMessages;
			public EventReceiverAttribute(params string[] args) { eventMessages = args; }
		}

		/// The older name of EventReceiverAttribute.
		[AttributeUsage(AttributeTargets.Class, Inherited = true)]
		public class EventListenerAttribute : EventReceiverAttribute
		{
			public EventListenerAttribute(params string[] args) : base(args) { }
		}

		/// Marks a BBParameter field that must use a blackboard variable (nested, so task fields find it from any namespace).
		[AttributeUsage(AttributeTargets.Field)]
		public class BlackboardOnlyAttribute : Attribute { }

		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		IBlackboard bbRef;
		bool initDone;
		string initError;

		public Component agent { get; private set; }
		public Graph ownerSystem { get; private set; }
		public string name { get { return GetType().Name; } }
		protected virtual string info { get { return name; } }
		public override string ToString() { return info; }

		/// Setting it binds the task's BBParameter fields to it.
		public IBlackboard blackboard
		{
			get { return bbRef; }
			set { bbRef = value; BindParameters(); }
		}

		/// Called once, when the task first gets its agent; a non-null result is an error that fails the task.
		protected virtual string OnInit() { return null; }

		/// Gives the task its graph, agent and blackboard and runs OnInit the first time; false when OnInit failed.
		internal bool Set(Graph graph, Component agent, IBlackboard bb)
		{
			ownerSystem = graph;
			this.agent = agent;
			if (!ReferenceEquals(bbRef, bb) || !initDone) blackboard = bb;
			if (!initDone)
			{
				initDone = true;
				initError = OnInit();
				if (initError != null) Debug.LogError("<b>Task Init Error</b> " + name + ": " + initError);
			}
			return initError == null;
		}

		/// Creates the BBParameter fields left empty (bound to the variable named as the field) and points them all at the blackboard.
		void BindParameters()
		{
			for (Type t = GetType(); t != null && t != typeof(Task); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Members))
				{
					if (!typeof(BBParameter).IsAssignableFrom(f.FieldType)) continue;
					BBParameter p = (BBParameter)f.GetValue(this);
					if (p == null && !f.FieldType.IsAbstract && !f.IsInitOnly)
					{
						p = (BBParameter)Activator.CreateInstance(f.FieldType);
						p.name = f.Name;
						f.SetValue(this, p);
					}
					if (p != null) p.bb = bbRef;
				}
			}
		}

		MonoBehaviour host
		{
			get
			{
				MonoBehaviour mb = agent as MonoBehaviour;
				if (mb == null && ownerSystem != null) mb = ownerSystem.agent as MonoBehaviour;
				return mb;
			}
		}

		/// Runs the routine on the graph's owner component.
		protected Coroutine StartCoroutine(IEnumerator routine)
		{
			MonoBehaviour mb = host;
			if (mb == null) { Debug.LogError(name + ": no agent to run a coroutine on"); return null; }
			return mb.StartCoroutine(routine);
		}

		protected void StopCoroutine(Coroutine routine)
		{
			MonoBehaviour mb = host;
			if (mb != null && routine != null) mb.StopCoroutine(routine);
		}

		protected void StopCoroutine(IEnumerator routine)
		{
			MonoBehaviour mb = host;
			if (mb != null && routine != null) mb.StopCoroutine(routine);
		}

		/// Sends an event to the task's own graph.
		protected void SendEvent(string eventName) { SendEvent(new EventData(eventName)); }
		protected void SendEvent<T>(string eventName, T value) { SendEvent(new EventData<T>(eventName, value)); }
		protected void SendEvent(EventData eventData) { if (ownerSystem != null) ownerSystem.SendEvent(eventData); }

		/// Calls the task's methods named by its EventReceiver attribute for this message, when their parameter fits the data
		/// (none, the event name as a string, EventData, or EventData<T> for a value of type T).
		internal void ReceiveEvent(string message, EventData data)
		{
			EventReceiverAttribute att = GetType().GetCustomAttribute<EventReceiverAttribute>(true);
			if (att == null || att.eventMessages == null || Array.IndexOf(att.eventMessages, message) < 0) return;
			for (Type t = GetType(); t != null && t != typeof(Task); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(Members))
				{
					if (m.Name != message || m.IsGenericMethodDefinition) continue;
					object arg;
					if (!FitArgument(m.GetParameters(), data, out arg)) continue;
					m.Invoke(this, arg == null ? null : new[] { arg });
					return;
				}
			}
		}

		static bool FitArgument(ParameterInfo[] ps, EventData data, out object arg)
		{
			arg = null;
			if (ps.Length == 0) return true;
			if (ps.Length != 1) return false;
			Type pt = ps[0].ParameterType;
			if (pt == typeof(string)) { arg = data.name ?? string.Empty; return true; }
			if (pt.IsInstanceOfType(data)) { arg = data; return true; }
			if (pt.IsGenericType && pt.GetGenericTypeDefinition() == typeof(EventData<>))
			{
				Type vt = pt.GetGenericArguments()[0];
				object v = data.value;
				if (v == null ? vt.IsValueType : !vt.IsInstanceOfType(v)) return false;
				arg = Activator.CreateInstance(pt, data.name, v);
				return true;
			}
			return false;
		}
	}
}
