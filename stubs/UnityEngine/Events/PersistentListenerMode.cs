// Stand-in for the Unity engine: UnityEngine.Events.PersistentListenerMode.
namespace UnityEngine.Events
{
    public enum PersistentListenerMode { EventDefined = 0, Void = 1, Object = 2, Int = 3, Float = 4, String = 5, Bool = 6 }
}
