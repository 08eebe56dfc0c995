// Stand-in for the Unity engine: UnityEngine.PreferBinarySerialization.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class PreferBinarySerialization : System.Attribute
    {
    }
}
