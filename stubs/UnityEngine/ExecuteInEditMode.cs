// Stand-in for the Unity engine: UnityEngine.ExecuteInEditMode.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Class, Inherited = true)]
    public sealed class ExecuteInEditMode : System.Attribute
    {
    }
}
