// Stand-in for the Unity engine: UnityEngine.AccelerationEvent.

namespace UnityEngine
{
    public struct AccelerationEvent
    {
        public Vector3 acceleration { get { return new Vector3(0f, 0f, 0f); } }
        public float deltaTime { get { return 0f; } }
    }
}
