// Stand-in for the Unity engine: UnityEngine.GameObject, held in memory.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        Transform mainTransform;
        bool selfActive = true;
        string objectTag = "Untagged";
        internal string sceneName;
        internal bool isAsset;

        // A prefab held by the host: out of every scene, never active in the hierarchy, kept across loads.
        internal bool IsAssetTree
        {
            get
            {
                for (Transform t = mainTransform; t != null; t = t.parent)
                    if (t.gameObject != null && t.gameObject.isAsset) return true;
                return false;
            }
        }

        public Transform transform { get { return mainTransform; } }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, null) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            sceneName = SceneManager.activeSceneName;
            bool rect = false;
            if (components != null)
                foreach (Type t in components) if (t == typeof(RectTransform)) rect = true;
            mainTransform = rect ? new RectTransform() : new Transform();
            mainTransform.gameObject = this;
            this.components.Add(mainTransform);
            Engine.Register(this);
            if (components != null)
                foreach (Type t in components)
                    if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        internal GameObject(string name, Transform transform, bool register)
        {
            this.name = name;
            sceneName = SceneManager.activeSceneName;
            mainTransform = transform;
            mainTransform.gameObject = this;
            components.Add(mainTransform);
            if (register) Engine.Register(this);
        }

        internal void ReplaceTransform(Transform t)
        {
            Transform old = mainTransform;
            int i = components.IndexOf(old);
            t.gameObject = this;
            t.CopyFrom(old);
            mainTransform = t;
            if (i >= 0) components[i] = t; else components.Insert(0, t);
            old.gameObject = null;
            old.destroyed = true;
        }

        public GameObject gameObject { get { return this; } }
        public Scene scene { get { return IsAssetTree ? default(Scene) : new Scene(sceneName); } }
        /// <summary>
        /// Takes any int here; Unity allows only layers 0 to 31 and logs an error for others.
        /// </summary>
        public int layer { get; set; }
        public bool isStatic { get; set; }
        /// <summary>
        /// Any non-empty string is taken as a tag, and null or empty becomes Untagged; Unity
        /// accepts only tags defined in the project and reports an error otherwise.
        /// </summary>
        public string tag { get { return objectTag; } set { objectTag = string.IsNullOrEmpty(value) ? "Untagged" : value; } }
        public bool CompareTag(string tag) { return objectTag == tag; }

        // ---- activity ----
        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !selfActive || isAsset) return false;
                Transform p = mainTransform != null ? mainTransform.parent : null;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }
        [Obsolete] public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public void SetActiveRecursively(bool state)
        {
            SetActive(state);
            foreach (Transform c in mainTransform.ChildrenCopy()) c.gameObject.SetActiveRecursively(state);
        }
        internal void SetActiveSilently(bool value) { selfActive = value; }

        public void SetActive(bool value)
        {
            if (destroyed || selfActive == value) return;
            bool before = activeInHierarchy;
            selfActive = value;
            bool after = activeInHierarchy;
            if (before != after) Engine.HierarchyActiveChanged(this, after);
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            if (destroyed) return null;
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(mainTransform is RectTransform))
                {
                    ReplaceTransform(new RectTransform());
                    return mainTransform;
                }
                return componentType.IsInstanceOfType(mainTransform) ? mainTransform : null;
            }
            if (componentType.IsDefined(typeof(DisallowMultipleComponent), true) && GetComponent(componentType) != null)
            {
                Debug.LogWarning("Can't add component '" + componentType.Name + "' to " + name + " because such a component is already added to the game object!");
                return null;
            }
            foreach (object a in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                RequireComponent rc = (RequireComponent)a;
                foreach (Type req in new Type[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && GetComponent(req) == null) AddComponent(req);
            }
            Component c = Engine.CreateComponent(componentType);
            c.gameObject = this;
            components.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }
        public Component AddComponent(string className)
        {
            Type t = Engine.FindType(className);
            return t != null ? AddComponent(t) : null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t && !c.destroyed) return t;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                if (!c.destroyed && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
            return null;
        }
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public bool TryGetComponent(Type type, out Component component) { component = GetComponent(type); return component != null; }
        public T[] GetComponents<T>() { List<T> l = new List<T>(); GetComponents<T>(l); return l.ToArray(); }
        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (Component c in components) if (c is T t && !c.destroyed) results.Add(t);
        }
        public Component[] GetComponents(Type type) { List<Component> l = new List<Component>(); GetComponents(type, l); return l.ToArray(); }
        public void GetComponents(Type type, List<Component> results)
        {
            results.Clear();
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) results.Add(c);
        }

        static IEnumerable<GameObject> Descendants(GameObject root, bool includeInactive)
        {
            if (!includeInactive && !root.activeInHierarchy) yield break;
            yield return root;
            foreach (Transform child in root.mainTransform.ChildrenCopy())
                foreach (GameObject g in Descendants(child.gameObject, includeInactive)) yield return g;
        }
        IEnumerable<GameObject> Ancestors(bool includeInactive)
        {
            Transform t = mainTransform;
            while (t != null)
            {
                if (includeInactive || t.gameObject.activeInHierarchy) yield return t.gameObject;
                t = t.parent;
            }
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (GameObject g in Descendants(this, includeInactive))
            {
                T c = g.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }
        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            foreach (GameObject g in Descendants(this, includeInactive))
            {
                Component c = g.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> l = new List<T>(); GetComponentsInChildren<T>(includeInactive, l); return l.ToArray();
        }
        public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren<T>(false, results); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            foreach (GameObject g in Descendants(this, includeInactive))
                foreach (Component c in g.components) if (c is T t && !c.destroyed) results.Add(t);
        }
        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> l = new List<Component>();
            foreach (GameObject g in Descendants(this, includeInactive))
                foreach (Component c in g.components) if (type.IsInstanceOfType(c) && !c.destroyed) l.Add(c);
            return l.ToArray();
        }
        public T GetComponentInParent<T>() { return GetComponentInParent<T>(false); }
        public T GetComponentInParent<T>(bool includeInactive)
        {
            foreach (GameObject g in Ancestors(includeInactive))
            {
                T c = g.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }
        public Component GetComponentInParent(Type type)
        {
            foreach (GameObject g in Ancestors(false))
            {
                Component c = g.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
        public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }
        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            List<T> l = new List<T>(); GetComponentsInParent<T>(includeInactive, l); return l.ToArray();
        }
        public void GetComponentsInParent<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            foreach (GameObject g in Ancestors(includeInactive))
                foreach (Component c in g.components) if (c is T t && !c.destroyed) results.Add(t);
        }
        public Component[] GetComponentsInParent(Type type) { return GetComponentsInParent(type, false); }
        public Component[] GetComponentsInParent(Type type, bool includeInactive)
        {
            List<Component> l = new List<Component>();
            foreach (GameObject g in Ancestors(includeInactive))
                foreach (Component c in g.components) if (type.IsInstanceOfType(c) && !c.destroyed) l.Add(c);
            return l.ToArray();
        }

        // ---- messages ----
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool found = Engine.SendMessageTo(this, methodName, value);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool found = false;
            foreach (GameObject g in new List<GameObject>(Ancestors(false)))
                found |= Engine.SendMessageTo(g, methodName, value);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool found = false;
            foreach (GameObject g in new List<GameObject>(Descendants(this, false)))
                found |= Engine.SendMessageTo(g, methodName, parameter);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        // ---- finding ----
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.Contains("/"))
            {
                bool rooted = name.StartsWith("/");
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string first = slash < 0 ? path : path.Substring(0, slash);
                string rest = slash < 0 ? null : path.Substring(slash + 1);
                foreach (GameObject g in Engine.LiveGameObjects())
                {
                    if (!g.activeInHierarchy || g.name != first) continue;
                    if (rooted && g.transform.parent != null) continue;
                    if (rest == null) return g;
                    Transform t = g.transform.Find(rest);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject g in Engine.LiveGameObjects())
                if (g.activeInHierarchy && g.name == name) return g;
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        /// <summary>
        /// A tag that no active object has gives null here, and FindGameObjectsWithTag an empty
        /// array; Unity throws a UnityException when the tag is not defined in the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject g in Engine.LiveGameObjects())
                if (g.activeInHierarchy && g.objectTag == tag) return g;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> l = new List<GameObject>();
            foreach (GameObject g in Engine.LiveGameObjects())
                if (g.activeInHierarchy && g.objectTag == tag) l.Add(g);
            return l.ToArray();
        }

        /// <summary>
        /// Gives a bare object named after the type with only its Transform; Unity also adds a
        /// mesh, a renderer and a collider for the shape.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            return new GameObject(type.ToString());
        }
    }
}
