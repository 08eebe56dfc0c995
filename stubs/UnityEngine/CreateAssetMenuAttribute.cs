// Stand-in for the Unity engine: UnityEngine.CreateAssetMenuAttribute.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class CreateAssetMenuAttribute : System.Attribute
    {
        public string menuName { get; set; }
        public string fileName { get; set; }
        public int order { get; set; }
    }
}
