// Stand-in for the Unity engine: UnityEngine.QualitySettings, values held.
namespace UnityEngine
{
    public sealed class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
        public static int antiAliasing { get; set; }
        public static int masterTextureLimit { get; set; }
        public static int pixelLightCount { get; set; } = 1;
        public static float shadowDistance { get; set; } = 20f;
        public static int maxQueuedFrames { get; set; } = 2;
        /// <summary>
        /// A fixed list of six names in this stub, whereas Unity returns the quality levels set up
        /// in the project.
        /// </summary>
        public static string[] names { get { return new string[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }
        static int level = 3;
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = index; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
        public static void IncreaseLevel() { level++; }
        public static void DecreaseLevel() { if (level > 0) level--; }
    }
}
