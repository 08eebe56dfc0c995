// The start: what Unity's scene loading does for a scene's objects, done by reflection on the game's own
// classes (looked up by name, so the host builds whatever part of the game compiles): components created on
// GameObjects, their serialized references filled with child objects, task fields set, UI methods called.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using UnityEngine;

namespace Host
{
	public static class Kit
	{
		const BindingFlags Every = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>The game assembly (src/ and the plug-in replacements).</summary>
		public static readonly Assembly Game = typeof(ActionTask).Assembly;
		static readonly Assembly Engine = typeof(GameObject).Assembly;
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		/// <summary>How deep Wire fills references (a scene's object tree is not endless).</summary>
		public static int MaxDepth = 5;

		/// <summary>A game type by its full name (namespace.Name); null when it is not in the build.</summary>
		public static Type Find(string fullName)
		{
			lock (types)
			{
				Type t;
				if (!types.TryGetValue(fullName, out t))
				{
					t = Game.GetType(fullName, false);
					types[fullName] = t;
				}
				return t;
			}
		}

		/// <summary>A game type by its full name; throws when the build lacks it.</summary>
		public static Type T(string fullName)
		{
			Type t = Find(fullName);
			if (t == null) throw new MissingMemberException("type " + fullName + " is not in the build");
			return t;
		}

		// ---------------- members ----------------

		static MemberInfo Member(Type t, string name)
		{
			for (Type x = t; x != null; x = x.BaseType)
			{
				FieldInfo f = x.GetField(name, Every | BindingFlags.DeclaredOnly);
				if (f != null) return f;
				PropertyInfo p = x.GetProperties(Every | BindingFlags.DeclaredOnly).FirstOrDefault(q => q.Name == name && q.GetIndexParameters().Length == 0);
				if (p != null) return p;
			}
			return null;
		}

		/// <summary>Reads a field or property path ("Front.Splash") from an object, or from a class's statics when target is a Type.</summary>
		public static object Get(object target, string path)
		{
			foreach (string name in path.Split('.'))
			{
				if (target == null) return null;
				Type t = target as Type;
				object inst = t != null ? null : target;
				if (t == null) t = target.GetType();
				MemberInfo m = Member(t, name);
				if (m == null) throw new MissingMemberException(t.FullName + "." + name);
				target = m is FieldInfo ? ((FieldInfo)m).GetValue(inst) : ((PropertyInfo)m).GetValue(inst);
				if (target is UnityEngine.Object && (UnityEngine.Object)target == null) return null;
			}
			return target;
		}

		public static T Get<T>(object target, string path) { object v = Get(target, path); return v is T ? (T)v : default(T); }

		/// <summary>Sets a field or property (private ones too, as a scene's serialized values are).</summary>
		public static void Set(object target, string name, object value)
		{
			Type t = target as Type;
			object inst = t != null ? null : target;
			if (t == null) t = target.GetType();
			MemberInfo m = Member(t, name);
			if (m == null) throw new MissingMemberException(t.FullName + "." + name);
			Type mt = m is FieldInfo ? ((FieldInfo)m).FieldType : ((PropertyInfo)m).PropertyType;
			value = Convert(value, mt);
			if (m is FieldInfo) ((FieldInfo)m).SetValue(inst, value);
			else
			{
				PropertyInfo p = (PropertyInfo)m;
				MethodInfo setter = p.GetSetMethod(true);
				if (setter != null) setter.Invoke(inst, new[] { value });
				else
				{
					FieldInfo backing = p.DeclaringType.GetField("<" + name + ">k__BackingField", Declared);
					if (backing == null) throw new MissingMemberException(t.FullName + "." + name + " has no setter");
					backing.SetValue(inst, value);
				}
			}
		}

		static object Convert(object value, Type to)
		{
			if (value == null || to.IsInstanceOfType(value)) return value;
			if (to.IsEnum) return value is string ? Enum.Parse(to, (string)value) : Enum.ToObject(to, value);
			if (typeof(BBParameter).IsAssignableFrom(to))
			{
				var p = (BBParameter)Activator.CreateInstance(to);
				p.value = value;
				return p;
			}
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(to)) return System.Convert.ChangeType(value, to);
			return value;
		}

		/// <summary>Calls a method by name (private ones too: the UI methods that buttons are wired to), on an object or a class (static).</summary>
		public static object Call(object target, string method, params object[] args)
		{
			Type t = target as Type;
			object inst = t != null ? null : target;
			if (t == null) t = target.GetType();
			args = args ?? new object[0];
			for (Type x = t; x != null; x = x.BaseType)
			{
				foreach (MethodInfo m in x.GetMethods(Every | BindingFlags.DeclaredOnly))
				{
					if (m.Name != method || m.IsGenericMethodDefinition) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length < args.Length || ps.Skip(args.Length).Any(p => !p.IsOptional)) continue;
					if (args.Where((a, i) => a != null && !ps[i].ParameterType.IsInstanceOfType(a) && !ps[i].ParameterType.IsEnum && !(a is IConvertible)).Any()) continue;
					object[] full = ps.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
					try { return m.Invoke(inst, full); }
					catch (TargetInvocationException e) { throw e.InnerException ?? e; }
				}
			}
			throw new MissingMethodException(t.FullName + "." + method);
		}

		// ---------------- tasks ----------------

		/// <summary>A new task of the named class with its fields set, as the scene graph asset holds it.</summary>
		public static Task Task(string typeName, params (string name, object value)[] fields)
		{
			var task = (Task)Activator.CreateInstance(T(typeName), true);
			foreach (var f in fields) Set(task, f.name, f.value);
			return task;
		}

		public static ActionTask Action(string typeName, params (string name, object value)[] fields) { return (ActionTask)Task(typeName, fields); }
		public static ConditionTask Condition(string typeName, params (string name, object value)[] fields) { return (ConditionTask)Task(typeName, fields); }

		// ---------------- objects ----------------

		/// <summary>True when the object is alive and shown (active in the hierarchy).</summary>
		public static bool Shown(object o)
		{
			if (o is GameObject) return (GameObject)o != null && ((GameObject)o).activeInHierarchy;
			var c = o as Component;
			return c != null && c.gameObject != null && c.gameObject.activeInHierarchy;
		}

		/// <summary>Adds a component of the named class (or returns the one there) and fills its serialized references.</summary>
		public static Component Add(GameObject go, string typeName) { return Add(go, T(typeName)); }

		public static Component Add(GameObject go, Type type)
		{
			Component c = go.GetComponent(type);
			if (c == null) c = go.AddComponent(type);
			Wire(c);
			return c;
		}

		/// <summary>A new child GameObject of parent (or a root object when parent is null), with a RectTransform as the UI's objects have.</summary>
		public static GameObject Child(GameObject parent, string name)
		{
			var go = new GameObject(name, typeof(RectTransform));
			if (parent != null) go.transform.SetParent(parent.transform, false);
			return go;
		}

		/// <summary>
		/// Fills the null serialized fields of a game object the way a scene built in the editor has them: a
		/// child GameObject for each GameObject or component reference (its own references filled in turn, down
		/// to MaxDepth), empty arrays, lists and strings, and new instances of serializable classes. Fields
		/// already set (by the scene's builder) are kept.
		/// </summary>
		public static void Wire(object target) { Wire(target, null, 0, new HashSet<object>()); }

		/// <summary>owner: the GameObject under which new objects go (the component's own, or the one holding a plain serializable object).</summary>
		static void Wire(object target, GameObject owner, int depth, HashSet<object> seen)
		{
			if (target == null || !seen.Add(target)) return;
			if ((target as Component) != null) owner = ((Component)target).gameObject;
			for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				if (t.Assembly != Game) continue;
				foreach (FieldInfo f in t.GetFields(Declared))
				{
					if (!Serialized(f)) continue;
					object v = f.GetValue(target);
					Type ft = f.FieldType;
					if (v is UnityEngine.Object && (UnityEngine.Object)v == null) v = null;
					if (v != null)
					{
						if (depth < MaxDepth && Serializable(ft) && !(v is UnityEngine.Object)) Wire(v, owner, depth + 1, seen);
						continue;
					}
					object made = Make(ft, f.Name, owner, depth, seen);
					if (made != null) f.SetValue(target, made);
				}
			}
		}

		static object Make(Type ft, string name, GameObject owner, int depth, HashSet<object> seen)
		{
			if (ft == typeof(string)) return string.Empty;
			if (ft.IsArray)
			{
				// A scene's arrays of assets (sprites, textures, clips) and of its objects are filled in the editor:
				// a few blank assets or child objects here (none for deeper levels, where they would multiply).
				Type et = ft.GetElementType();
				bool asset = typeof(UnityEngine.Object).IsAssignableFrom(et) && !typeof(Component).IsAssignableFrom(et) && et != typeof(GameObject);
				bool objects = owner != null && depth < ArrayDepth && (et == typeof(GameObject) || (typeof(Component).IsAssignableFrom(et) && !et.IsAbstract && !et.ContainsGenericParameters));
				Array a = Array.CreateInstance(et, asset ? AssetArrayLength : objects ? ObjectArrayLength : 0);
				for (int i = 0; i < a.Length; i++) a.SetValue(asset ? Blank(et) : Make(et, name + i, owner, depth, seen), i);
				return a;
			}
			if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
			// A reference named as a prefab is a prefab asset (out of the scene, cloned by the code); others are the scene's objects.
			bool prefab = name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0;
			if (ft == typeof(GameObject))
			{
				if (owner == null || depth >= MaxDepth || seen.Count > Budget) return null;
				return prefab ? AsPrefab(Child(owner, name)) : Child(owner, name);
			}
			if (typeof(Component).IsAssignableFrom(ft))
			{
				if (owner == null || depth >= MaxDepth || seen.Count > Budget || ft.IsAbstract || ft.ContainsGenericParameters) return null;
				GameObject go = Child(owner, name);
				Component c = ft == typeof(Transform) ? go.transform : (go.GetComponent(ft) ?? go.AddComponent(ft));
				Wire(c, go, depth + 1, seen);
				if (prefab) AsPrefab(go);
				return c;
			}
			// Assets (materials, textures, mixers, clips ...) that the scene refers to: blank ones.
			if (typeof(UnityEngine.Object).IsAssignableFrom(ft)) return Blank(ft);
			if (Serializable(ft) && depth < MaxDepth && ft.GetConstructor(Type.EmptyTypes) != null)
			{
				object o = Activator.CreateInstance(ft);
				Wire(o, owner, depth + 1, seen);
				return o;
			}
			return null;
		}

		/// <summary>Makes a (not yet awake) object a prefab asset, out of the scene.</summary>
		public static GameObject AsPrefab(GameObject go)
		{
			EngineHost.MarkAsPrefab(go);
			go.transform.SetParent(null, false);
			return go;
		}

		/// <summary>How many blank entries an array of assets gets.</summary>
		public static int AssetArrayLength = 8;

		/// <summary>How many child objects an array of a scene's objects gets, down to ArrayDepth.</summary>
		public static int ObjectArrayLength = 4;
		public static int ArrayDepth = 4;

		/// <summary>How many objects one Wire call may make at most.</summary>
		public static int Budget = 3000;

		static object Blank(Type t)
		{
			if (t.IsAbstract) return null;
			try
			{
				if (t == typeof(Texture2D)) return new Texture2D(1, 1);
				if (t == typeof(Sprite)) return Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
				if (t == typeof(Material)) return new Material(Shader.Find("UI/Default"));
				if (typeof(ScriptableObject).IsAssignableFrom(t)) return ScriptableObject.CreateInstance(t);
				return Activator.CreateInstance(t, true);
			}
			catch (Exception) { return null; }
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.Name.IndexOf('<') >= 0) return false;
			if (f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		static bool Serializable(Type t)
		{
			if (!t.IsClass || t.IsAbstract || t.ContainsGenericParameters || typeof(UnityEngine.Object).IsAssignableFrom(t)) return false;
			if (t.Assembly != Game && t.Assembly != Engine) return false;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		/// <summary>
		/// The FSMOwner that a scene's state component drives, on the state's own object as in the scene (the
		/// tasks find the state component on their agent).
		/// </summary>
		public static FSMOwner OwnerOf(Component state, string field = "owner")
		{
			var made = (FSMOwner)Get(state, field);
			var owner = (FSMOwner)(state.gameObject.GetComponent(made.GetType()) ?? state.gameObject.AddComponent(made.GetType()));
			Set(state, field, owner);
			UnityEngine.Object.Destroy(made.gameObject);
			return owner;
		}

		/// <summary>A UI scene's objects sit on RectTransforms (the screen's canvas), as the editor makes them.</summary>
		public static void Rects(GameObject root)
		{
			foreach (Transform t in root.GetComponentsInChildren<Transform>(true).ToArray())
				if (!(t is RectTransform)) t.gameObject.AddComponent<RectTransform>();
		}

		/// <summary>
		/// The prefab asset that a Prefab field holds, carrying the component that the code takes from its
		/// clones (its own references filled, on RectTransforms as a UI prefab is).
		/// </summary>
		public static Component PrefabOf(object holder, string field, string typeName)
		{
			object p = Get(holder, field);
			if (p == null) Set(holder, field, p = Activator.CreateInstance(T("Prefab")));
			var go = Get(p, "prefab") as GameObject;
			if (go == null) Set(p, "prefab", go = AsPrefab(new GameObject(field)));
			Component c = Add(go, typeName);
			Rects(go);
			return c;
		}

		/// <summary>A reference that the scene leaves empty and the code fills at run time (a clone it makes).</summary>
		public static void Unset(object holder, string field)
		{
			var made = Get(holder, field) as Component;
			if (made != null) UnityEngine.Object.Destroy(made.gameObject);
			Set(holder, field, null);
		}

		/// <summary>All live components of a type (by name), active or not.</summary>
		public static IEnumerable<Component> All(string typeName)
		{
			Type t = Find(typeName);
			if (t == null) return Enumerable.Empty<Component>();
			return UnityEngine.Object.FindObjectsOfTypeAll(t).OfType<Component>().Where(c => c != null && c.gameObject != null);
		}

		/// <summary>The project's icon atlas (a Resources asset that the engine's stand-in does not load): a blank one, no sprites.</summary>
		public static void IconAtlas()
		{
			Type atlas = T("Nordatro.UI.IconAtlas");
			if (Get(atlas, "instance") != null) return;
			var blank = ScriptableObject.CreateInstance(T("Nordatro.AtlasData"));
			Set(blank, "sprites", new Sprite[0]);
			Set(atlas, "instance", blank);
		}
	}
}
