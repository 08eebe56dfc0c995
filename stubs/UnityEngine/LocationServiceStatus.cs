// Stand-in for the Unity engine: UnityEngine.LocationServiceStatus.
namespace UnityEngine
{
    public enum LocationServiceStatus { Stopped = 0, Initializing = 1, Running = 2, Failed = 3 }
}
