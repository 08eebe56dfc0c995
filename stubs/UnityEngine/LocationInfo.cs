// Stand-in for the Unity engine: UnityEngine.LocationInfo.

namespace UnityEngine
{
    public struct LocationInfo
    {
        /// <summary>
        /// Always zero, unlike Unity, which holds the last reported location fix.
        /// </summary>
        public float latitude { get { return 0f; } }
        public float longitude { get { return 0f; } }
        public float altitude { get { return 0f; } }
        public float horizontalAccuracy { get { return 0f; } }
        public float verticalAccuracy { get { return 0f; } }
        public double timestamp { get { return 0.0; } }
    }
}
