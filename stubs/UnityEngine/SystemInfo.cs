// Stand-in for the Unity engine: UnityEngine.SystemInfo, a fixed description of a phone.

namespace UnityEngine
{
    /// <summary>
    /// Describes one made-up handheld with fixed values, including a full battery, and
    /// SupportsTextureFormat is always true. processorCount comes from the machine running the
    /// code. deviceUniqueIdentifier is a new GUID each time the program starts, unlike a device's
    /// lasting id.
    /// </summary>
    public sealed class SystemInfo
    {
        public const string unsupportedIdentifier = "n/a";
        static readonly string deviceId = System.Guid.NewGuid().ToString("N");

        public static string operatingSystem { get { return "Android OS 7.0 / API-24"; } }
        public static OperatingSystemFamily operatingSystemFamily { get { return OperatingSystemFamily.Linux; } }
        public static string deviceModel { get { return "StandIn Phone"; } }
        public static string deviceName { get { return "StandIn"; } }
        public static string deviceUniqueIdentifier { get { return deviceId; } }
        public static DeviceType deviceType { get { return DeviceType.Handheld; } }
        public static string processorType { get { return "ARMv7"; } }
        public static int processorCount { get { return System.Environment.ProcessorCount; } }
        public static int processorFrequency { get { return 2000; } }
        public static int systemMemorySize { get { return 2048; } }
        public static int graphicsMemorySize { get { return 512; } }
        public static string graphicsDeviceName { get { return "StandIn GPU"; } }
        public static string graphicsDeviceVendor { get { return "StandIn"; } }
        public static string graphicsDeviceVersion { get { return "OpenGL ES 3.0"; } }
        public static int graphicsDeviceID { get { return 0; } }
        public static int graphicsDeviceVendorID { get { return 0; } }
        public static int graphicsShaderLevel { get { return 30; } }
        public static bool graphicsMultiThreaded { get { return false; } }
        public static int maxTextureSize { get { return 4096; } }
        public static bool supportsGyroscope { get { return true; } }
        public static bool supportsAccelerometer { get { return true; } }
        public static bool supportsLocationService { get { return false; } }
        public static bool supportsVibration { get { return true; } }
        public static bool supportsRenderTextures { get { return true; } }
        public static bool supportsImageEffects { get { return true; } }
        public static bool supportsShadows { get { return false; } }
        public static bool supportsInstancing { get { return false; } }
        public static bool supportsComputeShaders { get { return false; } }
        public static int supportedRenderTargetCount { get { return 4; } }
        public static float batteryLevel { get { return 1f; } }
        public static BatteryStatus batteryStatus { get { return BatteryStatus.Full; } }
        public static bool SupportsTextureFormat(TextureFormat format) { return true; }
    }
}
