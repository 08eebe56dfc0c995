// Stand-in for the Unity engine: UnityEngine.ScriptableObject, a data object held in memory.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Instances are held by weak references, so Live lists only those still reachable and not
    /// destroyed. CreateInstance clears the name and runs Awake then OnEnable, and Destroyed runs
    /// OnDisable then OnDestroy.
    /// </summary>
    public class ScriptableObject : Object
    {
        static readonly List<WeakReference<ScriptableObject>> live = new List<WeakReference<ScriptableObject>>();

        public ScriptableObject()
        {
            lock (live) live.Add(new WeakReference<ScriptableObject>(this));
        }

        public static ScriptableObject CreateInstance(string className)
        {
            Type t = Engine.FindType(className);
            return t != null ? CreateInstance(t) : null;
        }
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = string.Empty;
            so.AwakeAndEnable();
            return so;
        }
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        internal void AwakeAndEnable()
        {
            CallMessage("Awake");
            CallMessage("OnEnable");
        }

        internal void CallMessage(string message)
        {
            System.Reflection.MethodInfo m = Engine.FindMessage(GetType(), message);
            if (m != null) Engine.Call(this, m, null);
        }

        internal static IEnumerable<ScriptableObject> Live()
        {
            List<ScriptableObject> l = new List<ScriptableObject>();
            lock (live)
            {
                live.RemoveAll(w => { ScriptableObject s; return !w.TryGetTarget(out s) || s.destroyed; });
                foreach (WeakReference<ScriptableObject> w in live) { ScriptableObject s; if (w.TryGetTarget(out s)) l.Add(s); }
            }
            return l;
        }

        internal static void Destroyed(ScriptableObject so)
        {
            so.CallMessage("OnDisable");
            so.CallMessage("OnDestroy");
        }

        public void SetDirty() { }
    }
}
