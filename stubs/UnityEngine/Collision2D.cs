// Stand-in for the Unity engine: UnityEngine.Collision2D.

namespace UnityEngine
{
    public class Collision2D
    {
        internal Collider2D m_Collider;
        internal Collider2D m_OtherCollider;
        public Collider2D collider { get { return m_Collider; } }
        public Collider2D otherCollider { get { return m_OtherCollider; } }
        public Rigidbody2D rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
        public Rigidbody2D otherRigidbody { get { return m_OtherCollider != null ? m_OtherCollider.attachedRigidbody : null; } }
        public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
        public GameObject gameObject { get { return m_Collider != null ? m_Collider.gameObject : null; } }
        /// <summary>
        /// Unlike Unity, contacts is empty, relativeVelocity zero and enabled always true.
        /// </summary>
        public ContactPoint2D[] contacts { get { return new ContactPoint2D[0]; } }
        public Vector2 relativeVelocity { get { return new Vector2(0f, 0f); } }
        public bool enabled { get { return true; } }
    }
}
