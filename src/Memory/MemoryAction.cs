/*
 * Scene task that opens the Memory scene. OnExecute creates an enumerator that, when no
 * MemoryManager instance exists, shows the loading screen and loads the scene additively, and then
 * calls LoadStart on its scene. OnUpdate steps that enumerator by hand once per update. After it
 * finishes, OnUpdate switches to the scene as soon as the scene reports ready.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using SceneManager = UnityEngine.SceneManagement.SceneManager;
using System;
using System.Collections;
using Nordatro;

namespace Memory
{
    public class MemoryAction : SceneActionTask
    {
        IEnumerator loadStart;
        protected override void OnExecute()
        {
            loadStart = LoadStart();
            // The first MoveNext runs up to the first yield at once, so with the scene already
            // present, LoadStart is called within OnExecute.
            loadStart.MoveNext();
        }
        protected override void OnUpdate()
        {
            if (loadStart != null)
            {
                // Returns while the load is running, so the readiness check waits until LoadStart
                // has been called.
                if (loadStart.MoveNext()) return;
                loadStart = null;
            }

            if (MemoryManager.Scene.IsReady)
            {
                SwitchScene(MemoryManager.Scene);
            }
        }
        IEnumerator LoadStart()
        {
            if (!MemoryManager.HasInstance)
            {
                SceneFront.TryShowLoading(true, true);
                AsyncOperation load = SceneManager.LoadSceneAsync("Memory", LoadSceneMode.Additive);
                while (!load.isDone)
                {
                    yield return null;
                }
            }
            MemoryManager.Scene.LoadStart();
        }
    }
}
