// Stand-in for the Unity engine: UnityEngine.BoxCollider2D.

namespace UnityEngine
{
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);
        public float edgeRadius { get; set; }
    }
}
