// Stand-in for the Unity engine: UnityEngine.PropertyAttribute.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class PropertyAttribute : System.Attribute
    {
        public int order { get; set; }
        protected PropertyAttribute() { }
    }
}
