// Stand-in for the Unity engine: UnityEngine.Serialization.FormerlySerializedAsAttribute.
namespace UnityEngine.Serialization
{
    /// <summary>
    /// Only records the old field name.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
    public class FormerlySerializedAsAttribute : System.Attribute
    {
        readonly string m_oldName;
        public FormerlySerializedAsAttribute(string oldName) { m_oldName = oldName; }
        public string oldName { get { return m_oldName; } }
    }
}
