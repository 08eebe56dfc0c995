// Stand-in for the Unity engine: UnityEngine.IconAttribute.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class IconAttribute : System.Attribute
    {
        public string path { get; private set; }
        public IconAttribute(string path) { this.path = path; }
    }
}
