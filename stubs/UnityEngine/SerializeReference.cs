// Stand-in for the Unity engine: UnityEngine.SerializeReference.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public sealed class SerializeReference : System.Attribute
    {
    }
}
