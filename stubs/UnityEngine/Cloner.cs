// Stand-in for the Unity engine: Object.Instantiate's copying of objects, trees and serialized fields, internal.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (ReferenceEquals(original, null) || original.destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject;
            Component srcComp = original as Component;
            if (srcGo == null && srcComp == null)
            {
                if (original is ScriptableObject)
                {
                    ScriptableObject so = (ScriptableObject)Activator.CreateInstance(original.GetType(), true);
                    CopyFields(original, so, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance));
                    so.name = original.name + "(Clone)";
                    so.AwakeAndEnable();
                    return so;
                }
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            if (srcGo == null) srcGo = srcComp.gameObject;

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone;
            Engine.suspendAwake++;
            try
            {
                clone = CloneTree(srcGo, map);
                foreach (KeyValuePair<Object, Object> kv in map)
                {
                    Component sc = kv.Key as Component;
                    if (sc != null) CopyFields(sc, (Component)kv.Value, map);
                }
                clone.name = srcGo.name + "(Clone)";
                Transform t = clone.transform;
                if (position.HasValue)
                {
                    t.SetParent(parent, false);
                    t.position = position.Value;
                    t.rotation = rotation ?? new Quaternion(0f, 0f, 0f, 1f);
                }
                else if (parent != null)
                {
                    t.SetParent(parent, worldStays);
                }
                else if (srcGo.transform.parent != null)
                {
                    // A clone made at the root keeps the original's place in the world.
                    t.rotation = srcGo.transform.rotation;
                    t.position = srcGo.transform.position;
                    t.localScale = srcGo.transform.lossyScale;
                }
            }
            finally
            {
                Engine.suspendAwake--;
            }
            Engine.Activate(clone);
            if (srcComp != null)
            {
                Object mapped;
                return map.TryGetValue(srcComp, out mapped) ? mapped : clone.GetComponent(srcComp.GetType());
            }
            return clone;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            Transform srcT = src.transform;
            Transform t = (Transform)Activator.CreateInstance(srcT.GetType(), true);
            GameObject go = new GameObject(src.name, t, true);
            t.CopyValues(srcT);
            go.SetActiveSilently(src.activeSelf);
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            map[srcT] = t;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObject = go;
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in srcT.children)
            {
                if (child.gameObject == null || child.gameObject.destroyed) continue;
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.parentTransform = t;
                t.children.Add(cc.transform);
            }
            return go;
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral) return false;
            if (f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (f.IsPublic) return true;
            return f.IsDefined(typeof(SerializeField), false);
        }

        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            Type stop = src is Component ? (src is MonoBehaviour ? typeof(MonoBehaviour) : typeof(Component)) : src is ScriptableObject ? typeof(ScriptableObject) : typeof(object);
            for (Type t = src.GetType(); t != null && t != stop && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(Object) || t == typeof(Behaviour) || t == typeof(Transform) || t == typeof(RectTransform)) break;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsStatic || f.IsLiteral) continue;
                    // Unity copies serialized fields (deep) and leaves the rest as the new object's constructor
                    // made them. The engine stand-in's own types keep their state in plain private fields, so
                    // those are carried too.
                    object v = f.GetValue(src);
                    if (IsSerialized(f)) Set(f, dst, CopyValue(v, map, 0));
                    else if (f.DeclaringType.Assembly == typeof(Object).Assembly && Plain(v)) f.SetValue(dst, Remap(v, map));
                }
            }
            Behaviour sb = src as Behaviour;
            if (sb != null) ((Behaviour)dst).SetEnabledSilently(sb.enabled);
        }

        // A value that a clone may share: engine objects (remapped), values, strings.
        static bool Plain(object v)
        {
            return v == null || v is Object || v is string || v.GetType().IsValueType;
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            Object o = v as Object;
            if (o != null)
            {
                Object m;
                if (map.TryGetValue(o, out m)) return m;
            }
            return v;
        }

        // What a serialized field that Unity cannot serialize (a dictionary, a delegate, ...) gets: the
        // clone keeps the value that its own constructor gave it.
        static readonly object Skip = new object();

        static bool IsSystem(Type t)
        {
            string n = t.Namespace ?? string.Empty;
            return n == "System" || n.StartsWith("System.", StringComparison.Ordinal) || n.StartsWith("Microsoft.", StringComparison.Ordinal);
        }

        static void Set(FieldInfo f, object dst, object v)
        {
            if (!ReferenceEquals(v, Skip)) f.SetValue(dst, v);
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object) return Remap(v, map);
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (depth > 8) return Skip;
            if (v is Delegate) return Skip;
            if (t.IsArray)
            {
                Array a = (Array)v;
                // A multi-dimensional array is handed to the clone as the same instance here,
                // while Unity does not serialize such arrays, so its clone keeps the value its
                // constructor gave.
                if (a.Rank != 1) return v;
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { object e = CopyValue(a.GetValue(i), map, depth + 1); n.SetValue(ReferenceEquals(e, Skip) ? null : e, i); }
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList src = (IList)v;
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object e in src) { object c = CopyValue(e, map, depth + 1); n.Add(ReferenceEquals(c, Skip) ? null : c); }
                return n;
            }
            if (t.IsValueType)
            {
                // A custom struct without [Serializable] is copied whole here, while Unity does
                // not serialize it, so its clone keeps the default value.
                if (!t.IsDefined(typeof(SerializableAttribute), false) || t.IsGenericType || IsSystem(t)) return v;
                object boxed = v;
                object copy = Activator.CreateInstance(t);
                CopyPlain(boxed, copy, map, depth);
                return copy;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !IsSystem(t) && !t.IsAbstract)
            {
                object copy;
                try
                {
                    copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                        ? Activator.CreateInstance(t, true)
                        : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                }
                catch (Exception) { return Skip; }
                CopyPlain(v, copy, map, depth);
                return copy;
            }
            return Skip;
        }

        static void CopyPlain(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = src.GetType(); t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsStatic || f.IsLiteral) continue;
                    object v = f.GetValue(src);
                    if (IsSerialized(f)) Set(f, dst, CopyValue(v, map, depth + 1));
                    else if (f.DeclaringType.Assembly == typeof(Object).Assembly && Plain(v)) f.SetValue(dst, Remap(v, map));
                }
        }
    }
}
