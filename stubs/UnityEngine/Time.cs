// Stand-in for the Unity engine: UnityEngine.Time, advanced by the host's frame steps.
namespace UnityEngine
{
    public sealed class Time
    {
        static float scaledTime, unscaledTimeValue, delta, unscaledDelta, levelLoadTime, fixedTimeValue;
        static int frames;

        public static float time { get { return scaledTime; } }
        public static float timeSinceLevelLoad { get { return scaledTime - levelLoadTime; } }
        public static float deltaTime { get { return delta; } }
        public static float unscaledTime { get { return unscaledTimeValue; } }
        public static float unscaledDeltaTime { get { return unscaledDelta; } }
        public static float fixedTime { get { return fixedTimeValue; } }
        public static float fixedUnscaledTime { get { return unscaledTimeValue; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedUnscaledDeltaTime { get { return fixedDeltaTime; } }
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        /// <summary>
        /// This equals deltaTime here, while Unity smooths it over several frames.
        /// </summary>
        public static float smoothDeltaTime { get { return delta; } }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get { return frames; } }
        public static int renderedFrameCount { get { return frames; } }
        /// <summary>
        /// This advances only with the host's frame steps, not with wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTimeValue; } }
        public static int captureFramerate { get; set; }
        public static bool inFixedTimeStep { get { return false; } }

        internal static void Advance(float dt)
        {
            if (dt < 0f) dt = 0f;
            frames++;
            unscaledDelta = dt;
            unscaledTimeValue += dt;
            // The step is not capped by maximumDeltaTime, unlike Unity.
            delta = dt * timeScale;
            scaledTime += delta;
            fixedTimeValue = scaledTime;
        }

        internal static void LevelLoaded() { levelLoadTime = scaledTime; }

        internal static void ResetState()
        {
            scaledTime = unscaledTimeValue = delta = unscaledDelta = levelLoadTime = fixedTimeValue = 0f;
            frames = 0;
            timeScale = 1f;
        }
    }
}
