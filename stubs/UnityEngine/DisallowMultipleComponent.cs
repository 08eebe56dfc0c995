// Stand-in for the Unity engine: UnityEngine.DisallowMultipleComponent.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Class, Inherited = true)]
    public sealed class DisallowMultipleComponent : System.Attribute
    {
    }
}
