// Stand-in for the Unity engine: UnityEngine.JsonUtility, over System.Text.Json with public and
// [SerializeField] fields as Unity serializes them.
using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return string.Empty;
            JsonNode n = ToNode(obj, 0);
            return n != null ? n.ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint }) : "{}";
        }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            JsonNode n = JsonNode.Parse(json);
            // Types derived from ScriptableObject are created here through
            // ScriptableObject.CreateInstance, unlike Unity, whose FromJson does not support types
            // derived from UnityEngine.Object.
            object o = CreateInstance(type);
            Fill(o, n as JsonObject);
            return o;
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json) || objectToOverwrite == null) return;
            Fill(objectToOverwrite, JsonNode.Parse(json) as JsonObject);
        }

        static object CreateInstance(Type t)
        {
            if (typeof(ScriptableObject).IsAssignableFrom(t)) return ScriptableObject.CreateInstance(t);
            return Activator.CreateInstance(t, true);
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsLiteral || f.IsInitOnly) return false;
            if (f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            // Unlike Unity, the field's own type is not checked for [Serializable], so fields
            // whose class lacks that attribute are still written and read.
            return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        static System.Collections.Generic.IEnumerable<FieldInfo> Fields(Type t)
        {
            System.Collections.Generic.List<Type> chain = new System.Collections.Generic.List<Type>();
            for (Type b = t; b != null && b != typeof(object) && b != typeof(Object) && b != typeof(MonoBehaviour) && b != typeof(ScriptableObject); b = b.BaseType) chain.Insert(0, b);
            foreach (Type b in chain)
                foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) yield return f;
        }

        static void Fill(object o, JsonObject obj)
        {
            if (obj == null) return;
            object boxed = o;
            foreach (FieldInfo f in Fields(o.GetType()))
            {
                JsonNode v;
                if (!obj.TryGetPropertyValue(f.Name, out v)) continue;
                try { f.SetValue(boxed, Read(v, f.FieldType, f.GetValue(boxed))); }
                catch (Exception) { }
            }
        }

        static object Read(JsonNode n, Type t, object existing)
        {
            if (n == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return n is JsonValue ? n.ToString() : n.ToJsonString();
            if (t.IsEnum) { JsonValue ev = (JsonValue)n; return Enum.ToObject(t, ev.GetValue<long>()); }
            if (t.IsPrimitive || t == typeof(decimal))
            {
                JsonElement e = n.GetValue<JsonElement>();
                if (t == typeof(bool)) return e.ValueKind == JsonValueKind.True;
                return Convert.ChangeType(e.ValueKind == JsonValueKind.String ? (object)e.GetString() : e.GetDouble(), t, System.Globalization.CultureInfo.InvariantCulture);
            }
            if (t.IsArray)
            {
                JsonArray a = n as JsonArray;
                if (a == null) return Array.CreateInstance(t.GetElementType(), 0);
                Array r = Array.CreateInstance(t.GetElementType(), a.Count);
                for (int i = 0; i < a.Count; i++) r.SetValue(Read(a[i], t.GetElementType(), null), i);
                return r;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>))
            {
                System.Collections.IList l = (System.Collections.IList)Activator.CreateInstance(t);
                JsonArray a = n as JsonArray;
                if (a != null) foreach (JsonNode e in a) l.Add(Read(e, t.GetGenericArguments()[0], null));
                return l;
            }
            if (typeof(Object).IsAssignableFrom(t)) return existing;
            object o = existing ?? CreateInstance(t);
            Fill(o, n as JsonObject);
            return o;
        }

        static JsonNode ToNode(object v, int depth)
        {
            if (v == null || depth > 10) return null;
            Type t = v.GetType();
            if (v is string) return JsonValue.Create((string)v);
            if (v is bool) return JsonValue.Create((bool)v);
            if (t.IsEnum) return JsonValue.Create(Convert.ToInt64(v));
            if (v is float) return JsonValue.Create((float)v);
            if (v is double) return JsonValue.Create((double)v);
            if (t.IsPrimitive || v is decimal) return JsonValue.Create(Convert.ToDecimal(v));
            if (v is Object && depth > 0) return new JsonObject { ["instanceID"] = ((Object)v).GetInstanceID() };
            if (v is System.Collections.IList)
            {
                JsonArray a = new JsonArray();
                foreach (object e in (System.Collections.IList)v) a.Add(ToNode(e, depth + 1));
                return a;
            }
            JsonObject o = new JsonObject();
            foreach (FieldInfo f in Fields(t)) o[f.Name] = ToNode(f.GetValue(v), depth + 1);
            return o;
        }
    }
}
