// Stand-in for the Unity engine: UnityEngine.Gyroscope.

namespace UnityEngine
{
    public class Gyroscope
    {
        public bool enabled { get; set; }
        /// <summary>
        /// Fixed at the identity rotation even when enabled, unlike Unity, which reports the
        /// device's measured attitude.
        /// </summary>
        public Quaternion attitude { get { return new Quaternion(0f, 0f, 0f, 1f); } }
        public Vector3 rotationRate { get { return new Vector3(0f, 0f, 0f); } }
        public Vector3 rotationRateUnbiased { get { return new Vector3(0f, 0f, 0f); } }
        public Vector3 gravity { get { return new Vector3(0f, -1f, 0f); } }
        public Vector3 userAcceleration { get { return new Vector3(0f, 0f, 0f); } }
        public float updateInterval { get; set; } = 0.0167f;
    }
}
