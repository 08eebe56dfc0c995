// Stand-in for the Unity engine: UnityEngine.Handheld. No device: vibration and indicators do nothing.

namespace UnityEngine
{
    public class Handheld
    {
        public static bool use32BitDisplayBuffer { get; set; } = true;
        /// <summary>
        /// Does nothing, unlike Unity, which vibrates the device on handheld platforms.
        /// </summary>
        public static void Vibrate() { }
        public static void PlayFullScreenMovie(string path) { }
        public static void PlayFullScreenMovie(string path, Color bgColor) { }
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { }
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) { }
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
        public static int GetActivityIndicatorStyle() { return -1; }
        public static void StartActivityIndicator() { }
        public static void StopActivityIndicator() { }
        public static void ClearShaderCache() { }
    }
}
