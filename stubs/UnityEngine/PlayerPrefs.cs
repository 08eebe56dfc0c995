// Stand-in for the Unity engine: UnityEngine.PlayerPrefs, kept in memory.
using System.Collections.Generic;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) { lock (values) values[key] = value; }
        public static void SetFloat(string key, float value) { lock (values) values[key] = value; }
        public static void SetString(string key, string value) { lock (values) values[key] = value ?? string.Empty; }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            lock (values) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            lock (values) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        }
        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue)
        {
            lock (values) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        }

        public static bool HasKey(string key) { lock (values) return values.ContainsKey(key); }
        public static void DeleteKey(string key) { lock (values) values.Remove(key); }
        public static void DeleteAll() { lock (values) values.Clear(); }
        /// <summary>
        /// Does nothing in this stub, unlike Unity, which writes the preferences to disk; here they
        /// live only in memory while the process runs.
        /// </summary>
        public static void Save() { }
    }
}
