// Stand-in for the Unity engine: UnityEngine.LocationService.

namespace UnityEngine
{
    public class LocationService
    {
        public bool isEnabledByUser { get { return false; } }
        public LocationServiceStatus status { get { return LocationServiceStatus.Stopped; } }
        public LocationInfo lastData { get { return default(LocationInfo); } }
        /// <summary>
        /// Starts nothing, so status stays Stopped, unlike Unity.
        /// </summary>
        public void Start() { }
        public void Start(float desiredAccuracyInMeters) { }
        public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters) { }
        public void Stop() { }
    }
}
