// Stand-in for the Unity engine: UnityEngine.SpaceAttribute.
namespace UnityEngine
{
    /// <summary>
    /// The default height is 8, as in Unity.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
    public sealed class SpaceAttribute : PropertyAttribute
    {
        public readonly float height;
        public SpaceAttribute() { height = 8f; }
        public SpaceAttribute(float height) { this.height = height; }
    }
}
