// Stand-in for the Unity engine: UnityEngine.ImageEffectOpaque.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
    public sealed class ImageEffectOpaque : System.Attribute
    {
    }
}
