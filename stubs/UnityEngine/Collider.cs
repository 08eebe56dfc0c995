// Stand-in for the Unity engine: UnityEngine.Collider and its 3D kinds, plain holders (no physics).

namespace UnityEngine
{
    public class Collider : Component
    {
        bool isEnabled = true;
        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
        public bool isTrigger { get; set; }
        public float contactOffset { get; set; } = 0.01f;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        /// <summary>
        /// Unlike Unity: bounds has zero size, closest points echo the input, Raycast never hits.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, new Vector3(0f, 0f, 0f)); } }
        public Vector3 ClosestPointOnBounds(Vector3 position) { return position; }
        public Vector3 ClosestPoint(Vector3 position) { return position; }
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = default(RaycastHit); return false; }
    }
}
