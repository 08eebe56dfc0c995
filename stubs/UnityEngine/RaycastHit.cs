// Stand-in for the Unity engine: UnityEngine.RaycastHit.

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Vector3 barycentricCoordinate { get; set; }
        /// <summary>
        /// Always -1 in this stub; Unity gives the index of the triangle that was hit when the
        /// collider is a mesh collider.
        /// </summary>
        public int triangleIndex { get { return -1; } }
        public Vector2 textureCoord { get { return new Vector2(0f, 0f); } }
        public Vector2 textureCoord2 { get { return new Vector2(0f, 0f); } }
        public Vector2 lightmapCoord { get { return new Vector2(0f, 0f); } }
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }
}
