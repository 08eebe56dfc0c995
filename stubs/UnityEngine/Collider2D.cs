// Stand-in for the Unity engine: UnityEngine.Collider2D, Rigidbody2D and the 2D physics queries, plain holders.

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public bool usedByEffector { get; set; }
        public Vector2 offset { get; set; }
        public float density { get; set; } = 1f;
        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
        /// <summary>
        /// Unlike Unity: bounds has zero size; overlap and touching checks always give false.
        /// </summary>
        public Bounds bounds { get { Vector3 p = transform.position; return new Bounds(p, new Vector3(0f, 0f, 0f)); } }
        public bool OverlapPoint(Vector2 point) { return false; }
        public bool IsTouching(Collider2D collider) { return false; }
        public bool IsTouchingLayers() { return false; }
        public bool IsTouchingLayers(int layerMask) { return false; }
    }
}
