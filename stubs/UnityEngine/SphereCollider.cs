// Stand-in for the Unity engine: UnityEngine.SphereCollider.

namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; } = new Vector3(0f, 0f, 0f);
        public float radius { get; set; } = 0.5f;
    }
}
