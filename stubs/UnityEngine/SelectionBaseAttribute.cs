// Stand-in for the Unity engine: UnityEngine.SelectionBaseAttribute.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class SelectionBaseAttribute : System.Attribute
    {
    }
}
