// Stand-in for the Unity engine: UnityEngine.GUIUtility, the system clipboard held in memory.

namespace UnityEngine
{
    public class GUIUtility
    {
        /// <summary>The text last copied (no system clipboard here).</summary>
        public static string systemCopyBuffer { get; set; } = string.Empty;
    }
}
