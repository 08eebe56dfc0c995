// Stand-in for the Unity engine: UnityEngine.Font, a named holder.
namespace UnityEngine
{
    public sealed class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
        public Material material { get; set; }
        public int fontSize { get; set; } = 16;
        public bool dynamic { get { return true; } }
    }
}
