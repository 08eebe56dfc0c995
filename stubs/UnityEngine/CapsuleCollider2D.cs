// Stand-in for the Unity engine: UnityEngine.CapsuleCollider2D.

namespace UnityEngine
{
    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);
    }
}
