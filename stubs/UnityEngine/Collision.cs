// Stand-in for the Unity engine: UnityEngine.Collision.

namespace UnityEngine
{
    public class Collision
    {
        /// <summary>
        /// Unlike Unity, all members give null, zero or empty.
        /// </summary>
        public Vector3 relativeVelocity { get { return new Vector3(0f, 0f, 0f); } }
        public Rigidbody rigidbody { get { return null; } }
        public Collider collider { get { return null; } }
        public Transform transform { get { return null; } }
        public GameObject gameObject { get { return null; } }
        public ContactPoint[] contacts { get { return new ContactPoint[0]; } }
        public Vector3 impulse { get { return new Vector3(0f, 0f, 0f); } }
    }
}
