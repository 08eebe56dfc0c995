// Stand-in for the Unity engine: UnityEngine.Input. Nothing is ever pressed or touched.

namespace UnityEngine
{
    public sealed class Input
    {
        static readonly Gyroscope gyroscope = new Gyroscope();
        static readonly Compass compassValue = new Compass();
        static readonly LocationService locationService = new LocationService();

        /// <summary>
        /// Fixed at the origin, unlike Unity, which reports the current mouse position in pixel
        /// coordinates.
        /// </summary>
        public static Vector3 mousePosition { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector2 mouseScrollDelta { get { return new Vector2(0f, 0f); } }
        public static bool mousePresent { get { return false; } }
        public static bool anyKey { get { return false; } }
        public static bool anyKeyDown { get { return false; } }
        public static string inputString { get { return string.Empty; } }
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        /// <summary>
        /// Fixed at true, unlike Unity, which reports whether the running device supports touch.
        /// </summary>
        public static bool touchSupported { get { return true; } }
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool simulateMouseWithTouches { get; set; } = true;
        public static bool touchPressureSupported { get { return false; } }
        public static Vector3 acceleration { get { return new Vector3(0f, 0f, -1f); } }
        public static int accelerationEventCount { get { return 0; } }
        public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.Portrait; } }
        public static Gyroscope gyro { get { return gyroscope; } }
        public static Compass compass { get { return compassValue; } }
        public static LocationService location { get { return locationService; } }
        public static IMECompositionMode imeCompositionMode { get; set; }
        public static string compositionString { get { return string.Empty; } }
        public static Vector2 compositionCursorPos { get; set; }
        public static bool backButtonLeavesApp { get; set; }

        public static Touch GetTouch(int index) { throw new UnityException("Index out of bounds."); }
        /// <summary>
        /// Each key, mouse-button and virtual-button query here returns false whatever its
        /// argument, unlike Unity, which reads the live input state.
        /// </summary>
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKey(string name) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyDown(string name) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetKeyUp(string name) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static bool GetButton(string buttonName) { return false; }
        public static bool GetButtonDown(string buttonName) { return false; }
        public static bool GetButtonUp(string buttonName) { return false; }
        public static float GetAxis(string axisName) { return 0f; }
        public static float GetAxisRaw(string axisName) { return 0f; }
        public static AccelerationEvent GetAccelerationEvent(int index) { throw new UnityException("Index out of bounds."); }
        public static void ResetInputAxes() { }
    }
}
