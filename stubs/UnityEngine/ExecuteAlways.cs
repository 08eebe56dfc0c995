// Stand-in for the Unity engine: UnityEngine.ExecuteAlways.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class ExecuteAlways : System.Attribute
    {
    }
}
