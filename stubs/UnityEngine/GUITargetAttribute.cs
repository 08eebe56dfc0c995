// Stand-in for the Unity engine: UnityEngine.GUITargetAttribute.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
    public sealed class GUITargetAttribute : System.Attribute
    {
    }
}
