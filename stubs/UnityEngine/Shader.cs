// Stand-in for the Unity engine: UnityEngine.Shader, a named holder; property names map to stable ids.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Find creates a shader for any unknown non-empty name, where Unity returns null; property ids
    /// count up from 1.
    /// </summary>
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        static readonly List<string> names = new List<string>();

        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            Shader s;
            if (!shaders.TryGetValue(name, out s)) { s = new Shader { name = name }; shaders[name] = s; }
            return s;
        }

        public static int PropertyToID(string name)
        {
            int id;
            if (!ids.TryGetValue(name, out id)) { id = names.Count + 1; ids[name] = id; names.Add(name); }
            return id;
        }
        internal static string IDToName(int id) { return id >= 1 && id <= names.Count ? names[id - 1] : "#" + id; }
    }
}
