// Stand-in for the Unity engine: UnityEngine.Compass.

namespace UnityEngine
{
    public class Compass
    {
        public bool enabled { get; set; }
        /// <summary>
        /// Readings here are always zero, unlike Unity.
        /// </summary>
        public float magneticHeading { get { return 0f; } }
        public float trueHeading { get { return 0f; } }
        public float headingAccuracy { get { return 0f; } }
        public Vector3 rawVector { get { return new Vector3(0f, 0f, 0f); } }
        public double timestamp { get { return 0.0; } }
    }
}
