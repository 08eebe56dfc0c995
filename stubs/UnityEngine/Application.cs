// Stand-in for the Unity engine: UnityEngine.Application, paths under the host's data folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public sealed class Application
    {
        static string dataFolder;
        static readonly List<string> openedUrls = new List<string>();

        internal static string DataFolder
        {
            get
            {
                if (dataFolder == null) dataFolder = Path.Combine(Path.GetTempPath(), "UnityEngineStandIn");
                return dataFolder;
            }
            set { dataFolder = value; }
        }

        static string Sub(string name)
        {
            string p = Path.Combine(DataFolder, name);
            try { Directory.CreateDirectory(p); } catch (Exception) { }
            return p;
        }

        /// <summary>
        /// These folders sit under the host's temp folder and are created when read, unlike Unity's
        /// per-platform locations.
        /// </summary>
        public static string persistentDataPath { get { return Sub("persistent"); } }
        public static string temporaryCachePath { get { return Sub("cache"); } }
        public static string dataPath { get { return Sub("data"); } }
        public static string streamingAssetsPath { get { return Sub("StreamingAssets"); } }
        public static string consoleLogPath { get { return Path.Combine(DataFolder, "player.log"); } }

        /// <summary>
        /// Always Android, whatever the host, so isMobilePlatform is always true; Unity reports the
        /// platform it runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
        public static bool isConsolePlatform { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isFocused { get { return true; } }
        public static bool runInBackground { get; set; }
        public static string version { get { return "1.0.0"; } }
        public static string unityVersion { get { return "5.6.0f3"; } }
        public static string bundleIdentifier { get { return identifier; } }
        public static string identifier { get { return "jp.co.maken"; } }
        public static string productName { get { return "Maken"; } }
        public static string companyName { get { return "Maken"; } }
        public static string cloudProjectId { get { return string.Empty; } }
        public static string absoluteURL { get { return string.Empty; } }
        public static string installerName { get { return string.Empty; } }
        /// <summary>
        /// Fixed, not read from the device as in Unity.
        /// </summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.Japanese; } }
        /// <summary>
        /// Fixed as reachable, whatever the network; Unity reports the device's connection.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static int targetFrameRate { get; set; } = -1;
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;
        public static bool genuine { get { return true; } }
        public static bool genuineCheckAvailable { get { return true; } }
        public static ApplicationInstallMode installMode { get { return ApplicationInstallMode.Store; } }
        public static ApplicationSandboxType sandboxType { get { return ApplicationSandboxType.NotSandboxed; } }

        // ---- scenes, the old way ----
        public static int loadedLevel { get { return SceneManagement.SceneManager.GetActiveScene().buildIndex; } }
        public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
        public static bool isLoadingLevel { get { return SceneManagement.SceneManager.IsLoading; } }
        public static int levelCount { get { return SceneManagement.SceneManager.sceneCountInBuildSettings; } }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
        public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
        public static AsyncOperation LoadLevelAsync(string levelName) { return SceneManagement.SceneManager.LoadSceneAsync(levelName); }
        public static AsyncOperation LoadLevelAsync(int index) { return SceneManagement.SceneManager.LoadSceneAsync(index); }
        public static void LoadLevelAdditive(string name) { SceneManagement.SceneManager.LoadScene(name, SceneManagement.LoadSceneMode.Additive); }
        public static void LoadLevelAdditive(int index) { SceneManagement.SceneManager.LoadScene(index, SceneManagement.LoadSceneMode.Additive); }
        public static AsyncOperation LoadLevelAdditiveAsync(string levelName) { return SceneManagement.SceneManager.LoadSceneAsync(levelName, SceneManagement.LoadSceneMode.Additive); }
        public static AsyncOperation LoadLevelAdditiveAsync(int index) { return SceneManagement.SceneManager.LoadSceneAsync(index, SceneManagement.LoadSceneMode.Additive); }
        public static bool UnloadLevel(string scenePath) { return SceneManagement.SceneManager.UnloadScene(scenePath); }
        /// <summary>
        /// Always true, even for a scene not in the build, where Unity gives false.
        /// </summary>
        public static bool CanStreamedLevelBeLoaded(string levelName) { return true; }
        public static bool CanStreamedLevelBeLoaded(int levelIndex) { return true; }

        // ---- outside world ----
        internal static IList<string> OpenedUrls { get { return openedUrls; } }
        /// <summary>
        /// Only records and prints the URL; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url)
        {
            lock (openedUrls) openedUrls.Add(url);
            Console.WriteLine("[Application.OpenURL] " + url);
        }
        internal static bool isQuitting;
        public static void Quit() { Quit(0); }
        /// <summary>
        /// Ignores exitCode and ends nothing itself, unlike Unity; it hands OnApplicationQuit to
        /// Engine.SendToAll and raises quitting, only once until CancelQuit or ResetState clears
        /// isQuitting.
        /// </summary>
        public static void Quit(int exitCode)
        {
            if (isQuitting) return;
            isQuitting = true;
            Engine.SendToAll("OnApplicationQuit", null);
            if (quitting != null) quitting();
        }
        public static void CancelQuit() { isQuitting = false; }
        public static void ExternalCall(string functionName, params object[] args) { }
        public static void ExternalEval(string script) { }
        public static bool HasUserAuthorization(UserAuthorization mode) { return true; }
        public static AsyncOperation RequestUserAuthorization(UserAuthorization mode)
        {
            AsyncOperation op = new AsyncOperation();
            op.Finish();
            return op;
        }
        public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback delegateMethod)
        {
            if (delegateMethod != null) delegateMethod(string.Empty, false, "not supported");
            return false;
        }

        // ---- logging ----
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);
        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;
        public static event Action quitting;
        public static event Action<bool> focusChanged;
        public static event UnityEngine.Events.UnityAction onBeforeRender;
        [Obsolete] public static void RegisterLogCallback(LogCallback handler) { logMessageReceived += handler; }
        [Obsolete] public static void RegisterLogCallbackThreaded(LogCallback handler) { logMessageReceivedThreaded += handler; }
        public static StackTraceLogType GetStackTraceLogType(LogType logType) { return StackTraceLogType.ScriptOnly; }
        public static void SetStackTraceLogType(LogType logType, StackTraceLogType stackTraceType) { }

        internal static void ResetState()
        {
            lock (openedUrls) openedUrls.Clear();
            isQuitting = false;
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback a = logMessageReceived, b = logMessageReceivedThreaded;
            try
            {
                if (a != null) a(condition, stackTrace, type);
                if (b != null) b(condition, stackTrace, type);
            }
            catch (Exception e) { Console.Error.WriteLine("[Exception in log callback] " + e); }
        }
    }
}
