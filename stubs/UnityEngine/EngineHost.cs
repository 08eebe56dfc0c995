// Stand-in for the Unity engine: the one entry by which the host plays the engine's part
// (steps frames, sets the data folder, takes the scene loads that the code asked for).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>Seconds that one Step() adds to Time (before Time.timeScale). Default 1/30.</summary>
        public static float FrameSeconds { get; set; } = 1f / 30f;

        /// <summary>Runs one frame: Start, FixedUpdate, Update, coroutines, invokes, LateUpdate, end of frame, destruction.</summary>
        public static void Step() { Engine.Step(FrameSeconds); }

        /// <summary>Runs one frame of the given length in seconds.</summary>
        public static void Step(float seconds) { Engine.Step(seconds); }

        /// <summary>The folder under which Application's paths lie (persistentDataPath, temporaryCachePath, dataPath, streamingAssetsPath).</summary>
        public static string DataFolder
        {
            get { return Application.DataFolder; }
            set { Application.DataFolder = value; }
        }

        /// <summary>If set, called inside the frame in which a scene load happens (after a single load has
        /// destroyed the old scene's objects), with the scene's name and whether the load is additive, for the
        /// host to build the scene's objects; the load's AsyncOperation completes right after it, in that frame.</summary>
        public static Action<string, bool> BuildScene { get; set; }

        /// <summary>For a host that polls instead of setting BuildScene: the scene loads that have happened since
        /// the last call, oldest first, each the name asked for and whether it was additive. The host builds them
        /// before the next Step; their AsyncOperations complete in that next Step.</summary>
        public static (string name, bool additive)[] TakeSceneLoads()
        {
            return SceneManagement.SceneManager.TakeCompleted();
        }

        /// <summary>The URLs that the code passed to Application.OpenURL since the last call, oldest first.</summary>
        public static string[] TakeOpenedUrls()
        {
            lock (Application.OpenedUrls)
            {
                string[] r = new string[Application.OpenedUrls.Count];
                Application.OpenedUrls.CopyTo(r, 0);
                Application.OpenedUrls.Clear();
                return r;
            }
        }

        /// <summary>Makes a GameObject tree a prefab asset, as Unity's prefabs are: out of every scene, never active
        /// in the hierarchy (so no Awake, Update or Find), kept across scene loads. Object.Instantiate of it gives
        /// ordinary scene objects.</summary>
        public static GameObject MarkAsPrefab(GameObject go)
        {
            if (go == null) return go;
            bool wasActive = go.activeInHierarchy;
            go.isAsset = true;
            if (wasActive) Engine.HierarchyActiveChanged(go, false);
            return go;
        }

        /// <summary>Destroys every object and forgets coroutines, invokes, scene loads, PlayerPrefs and time: a fresh engine.</summary>
        public static void Reset()
        {
            lock (Engine.Gate)
            {
                Engine.Reset();
                SceneManagement.SceneManager.ResetState();
                BuildScene = null;
                PlayerPrefs.DeleteAll();
                Time.ResetState();
                Application.ResetState();
            }
        }
    }
}
