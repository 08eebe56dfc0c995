// Stand-in for the Unity engine: UnityEngine.ContactPoint2D.

namespace UnityEngine
{
    public struct ContactPoint2D
    {
        public Vector2 point { get { return new Vector2(0f, 0f); } }
        public Vector2 normal { get { return new Vector2(0f, 0f); } }
        public Collider2D collider { get { return null; } }
        public Collider2D otherCollider { get { return null; } }
    }
}
