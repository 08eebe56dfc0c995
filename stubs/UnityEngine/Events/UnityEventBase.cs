// Stand-in for the Unity engine: UnityEngine.Events.UnityEventBase, the listener list of an event.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> listeners = new List<Delegate>();

        internal void Add(Delegate d) { if (d != null) listeners.Add(d); }
        internal void Remove(Delegate d)
        {
            for (int i = listeners.Count - 1; i >= 0; i--)
                if (listeners[i].Equals(d)) { listeners.RemoveAt(i); }
        }
        internal Delegate[] Snapshot() { return listeners.ToArray(); }

        public void RemoveAllListeners() { listeners.Clear(); }
        /// <summary>
        /// Always 0, and SetPersistentListenerState does nothing: no saved listeners exist here,
        /// while Unity reads those set in the Inspector.
        /// </summary>
        public int GetPersistentEventCount() { return 0; }
        public Object GetPersistentTarget(int index) { return null; }
        public string GetPersistentMethodName(int index) { return string.Empty; }
        public void SetPersistentListenerState(int index, UnityEventCallState state) { }
        public override string ToString() { return base.ToString() + " " + GetType().FullName; }
    }
}
