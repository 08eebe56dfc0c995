// Stand-in for the Unity engine: UnityEngine.ContactPoint.

namespace UnityEngine
{
    public struct ContactPoint
    {
        public Vector3 point { get { return new Vector3(0f, 0f, 0f); } }
        public Vector3 normal { get { return new Vector3(0f, 0f, 0f); } }
        public Collider thisCollider { get { return null; } }
        public Collider otherCollider { get { return null; } }
        public float separation { get { return 0f; } }
    }
}
