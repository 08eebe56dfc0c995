// Stand-in for the Unity engine: UnityEngine.CanvasRenderer, a holder of what a UI element would draw.
namespace UnityEngine
{
    public sealed class CanvasRenderer : Component
    {
        Color color = Color.white;
        public bool cull { get; set; }
        public int materialCount { get; set; } = 1;
        public void SetColor(Color c) { color = c; }
        public Color GetColor() { return color; }
        public void SetAlpha(float a) { color.a = a; }
        public float GetAlpha() { return color.a; }
        public void SetMaterial(Material m, int index) { }
        public void SetTexture(Texture t) { }
        public void SetMesh(Mesh m) { }
        public void Clear() { }
    }
}
