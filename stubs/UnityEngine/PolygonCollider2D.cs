// Stand-in for the Unity engine: UnityEngine.PolygonCollider2D.

namespace UnityEngine
{
    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = new Vector2[0];
        public int pathCount { get; set; } = 1;
    }
}
