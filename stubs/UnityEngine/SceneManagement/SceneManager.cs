// Stand-in for the Unity engine: UnityEngine.SceneManagement.SceneManager. A load records the name
// asked for; on the next frame the old scene's objects go (for a single load), the operation
// completes, and the host takes the name to build the scene.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Scene loading runs on names. A request waits for a later frame's ProcessPending. A single
    /// load then destroys every root object that unloads with its scene, clears the loaded list,
    /// and raises sceneUnloaded and activeSceneChanged. The host builds the scene either at once
    /// through EngineHost.BuildScene or, when that is null, after TakeCompleted hands the name
    /// over, and the operation completes on the next ProcessPending. Unlike Unity, build indices
    /// are handed out in the order names are first seen. So sceneCountInBuildSettings counts only
    /// those names, and an unknown index becomes the name "Scene" plus the number. SetActiveScene
    /// accepts a scene that is not loaded and adds it, and sceneCount is never below one.
    /// </summary>
    public class SceneManager
    {
        sealed class Pending
        {
            public string name;
            public bool additive;
            public bool unload;
            public AsyncOperation op;
            public int frame;
            public bool awaitingHost;
            public bool taken;
        }

        static readonly List<string> knownScenes = new List<string>();
        static readonly List<string> loaded = new List<string>();
        static readonly List<Pending> pending = new List<Pending>();
        static readonly List<Pending> completed = new List<Pending>();
        internal static string activeSceneName = string.Empty;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        internal static bool IsLoading { get { return pending.Count > 0; } }
        internal static bool HasPending { get { return pending.Count > 0; } }
        internal static bool IsLoaded(string name) { return loaded.Contains(name) || name == activeSceneName; }
        internal static int BuildIndexOf(string name)
        {
            if (name == null) return -1;
            int i = knownScenes.IndexOf(name);
            if (i < 0) { knownScenes.Add(name); i = knownScenes.Count - 1; }
            return i;
        }
        static string NameOf(int index)
        {
            if (index >= 0 && index < knownScenes.Count) return knownScenes[index];
            return "Scene" + index;
        }

        public static int sceneCount { get { return Math.Max(1, loaded.Count); } }
        public static int sceneCountInBuildSettings { get { return knownScenes.Count; } }

        public static Scene GetActiveScene() { return new Scene(activeSceneName); }
        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.IsValid()) return false;
            Scene old = GetActiveScene();
            activeSceneName = scene.name;
            if (!loaded.Contains(scene.name)) loaded.Add(scene.name);
            if (activeSceneChanged != null) activeSceneChanged(old, scene);
            return true;
        }
        public static Scene GetSceneAt(int index) { return index >= 0 && index < loaded.Count ? new Scene(loaded[index]) : GetActiveScene(); }
        public static Scene GetSceneByName(string name) { return loaded.Contains(name) || name == activeSceneName ? new Scene(name) : default(Scene); }
        public static Scene GetSceneByPath(string scenePath)
        {
            string n = System.IO.Path.GetFileNameWithoutExtension(scenePath ?? string.Empty);
            return GetSceneByName(n);
        }
        public static Scene GetSceneByBuildIndex(int buildIndex) { return GetSceneByName(NameOf(buildIndex)); }
        public static Scene CreateScene(string sceneName)
        {
            if (!loaded.Contains(sceneName)) loaded.Add(sceneName);
            return new Scene(sceneName);
        }
        public static void MoveGameObjectToScene(GameObject go, Scene scene)
        {
            if (go == null || !scene.IsValid()) return;
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.sceneName = scene.name;
            go.dontDestroyOnLoad = false;
        }
        public static bool MergeScenes(Scene sourceScene, Scene destinationScene)
        {
            foreach (GameObject g in sourceScene.GetRootGameObjects()) MoveGameObjectToScene(g, destinationScene);
            loaded.Remove(sourceScene.name);
            return true;
        }

        static AsyncOperation Request(string name, bool additive, bool unload)
        {
            BuildIndexOf(name);
            Pending p = new Pending { name = name, additive = additive, unload = unload, op = new AsyncOperation(), frame = Time.frameCount };
            pending.Add(p);
            return p.op;
        }

        public static void LoadScene(string sceneName) { Request(sceneName, false, false); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Request(sceneName, mode == LoadSceneMode.Additive, false); }
        public static void LoadScene(int sceneBuildIndex) { Request(NameOf(sceneBuildIndex), false, false); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { Request(NameOf(sceneBuildIndex), mode == LoadSceneMode.Additive, false); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Request(sceneName, false, false); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Request(sceneName, mode == LoadSceneMode.Additive, false); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Request(NameOf(sceneBuildIndex), false, false); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { return Request(NameOf(sceneBuildIndex), mode == LoadSceneMode.Additive, false); }

        [Obsolete] public static bool UnloadScene(string sceneName) { DoUnload(sceneName); return true; }
        [Obsolete] public static bool UnloadScene(int sceneBuildIndex) { DoUnload(NameOf(sceneBuildIndex)); return true; }
        [Obsolete] public static bool UnloadScene(Scene scene) { DoUnload(scene.name); return true; }
        public static AsyncOperation UnloadSceneAsync(string sceneName) { return Request(sceneName, true, true); }
        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) { return Request(NameOf(sceneBuildIndex), true, true); }
        public static AsyncOperation UnloadSceneAsync(Scene scene) { return Request(scene.name, true, true); }
        public static AsyncOperation UnloadSceneAsync(string sceneName, UnloadSceneOptions options) { return UnloadSceneAsync(sceneName); }
        public static AsyncOperation UnloadSceneAsync(Scene scene, UnloadSceneOptions options) { return UnloadSceneAsync(scene); }

        static void DoUnload(string name)
        {
            foreach (GameObject g in Engine.LiveGameObjects())
                if (g.transform.parent == null && g.sceneName == name && Engine.UnloadsWithScene(g)) Engine.DestroyNow(g);
            loaded.Remove(name);
            if (sceneUnloaded != null) sceneUnloaded(new Scene(name));
            if (activeSceneName == name && loaded.Count > 0)
            {
                string old = activeSceneName;
                activeSceneName = loaded[0];
                if (activeSceneChanged != null) activeSceneChanged(new Scene(old), new Scene(activeSceneName));
            }
        }

        static void DoLoad(string name, bool additive)
        {
            if (!additive)
            {
                List<string> old = new List<string>(loaded);
                if (old.Count == 0 && activeSceneName.Length > 0) old.Add(activeSceneName);
                foreach (GameObject g in Engine.LiveGameObjects())
                    if (g.transform.parent == null && Engine.UnloadsWithScene(g)) Engine.DestroyNow(g);
                loaded.Clear();
                foreach (string o in old) if (sceneUnloaded != null) sceneUnloaded(new Scene(o));
                Scene before = GetActiveScene();
                activeSceneName = name;
                loaded.Add(name);
                Time.LevelLoaded();
                if (activeSceneChanged != null) activeSceneChanged(before, new Scene(name));
            }
            else if (!loaded.Contains(name)) loaded.Add(name);
        }

        // After the host has built the scene: Unity's notices, then the operation completes.
        static void Loaded(Pending p)
        {
            if (sceneLoaded != null) sceneLoaded(new Scene(p.name), p.additive ? LoadSceneMode.Additive : LoadSceneMode.Single);
            if (!p.additive) Engine.SendToAll("OnLevelWasLoaded", BuildIndexOf(p.name));
            p.op.Finish();
        }

        // Called at the start of each frame. A load asked for in an earlier frame happens now: the old
        // scene's objects go (single mode) and the host builds the new one, through EngineHost.BuildScene
        // at once, or after it takes the load with EngineHost.TakeSceneLoads (the operation then completes
        // on the frame after the take).
        internal static void ProcessPending()
        {
            if (pending.Count == 0) return;
            foreach (Pending p in pending.ToArray())
            {
                if (p.taken) { pending.Remove(p); Loaded(p); continue; }
                if (p.awaitingHost) continue;
                if (p.frame >= Time.frameCount) continue;
                if (!p.op.CanFinish) { p.op.SetProgress(0.9f); continue; }
                if (p.unload)
                {
                    pending.Remove(p);
                    DoUnload(p.name);
                    p.op.Finish();
                    continue;
                }
                DoLoad(p.name, p.additive);
                Action<string, bool> build = EngineHost.BuildScene;
                if (build != null)
                {
                    pending.Remove(p);
                    try { build(p.name, p.additive); }
                    catch (Exception e) { Debug.LogException(e); }
                    Loaded(p);
                }
                else
                {
                    p.awaitingHost = true;
                    p.op.SetProgress(0.9f);
                    completed.Add(p);
                }
            }
        }

        internal static (string name, bool additive)[] TakeCompleted()
        {
            (string name, bool additive)[] r = new (string name, bool additive)[completed.Count];
            for (int i = 0; i < completed.Count; i++)
            {
                r[i] = (completed[i].name, completed[i].additive);
                completed[i].taken = true;
            }
            completed.Clear();
            return r;
        }

        internal static void ResetState()
        {
            pending.Clear();
            completed.Clear();
            loaded.Clear();
            activeSceneName = string.Empty;
        }
    }
}
