// Stand-in for the Unity engine: UnityEngine.Screen, a fixed portrait phone screen.

namespace UnityEngine
{
    /// <summary>
    /// A fixed 640 by 1136 portrait screen at 326 dpi and 60 Hz. SetResolution only stores the
    /// numbers and drops the refresh rate, and safeArea is always the whole screen.
    /// </summary>
    public sealed class Screen
    {
        static int w = 640, h = 1136;

        public static int width { get { return w; } }
        public static int height { get { return h; } }
        public static float dpi { get { return 326f; } }
        public static Resolution currentResolution { get { return new Resolution { width = w, height = h, refreshRate = 60 }; } }
        public static Resolution[] resolutions { get { return new Resolution[] { currentResolution }; } }
        public static bool fullScreen { get; set; } = true;
        public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.FullScreenWindow;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static bool autorotateToPortrait { get; set; } = true;
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static Rect safeArea { get { return new Rect(0f, 0f, w, h); } }
        public static bool showCursor { get; set; }
        public static bool lockCursor { get; set; }
        public static void SetResolution(int width, int height, bool fullscreen) { w = width; h = height; fullScreen = fullscreen; }
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) { SetResolution(width, height, fullscreen); }
        public static void SetResolution(int width, int height, FullScreenMode mode) { w = width; h = height; fullScreenMode = mode; }
    }
}
