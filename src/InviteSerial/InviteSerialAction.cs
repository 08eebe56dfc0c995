/*
 * Loads the additive "InviteSerial" scene when no InviteSerialManager exists yet, then marks the
 * feature's scene as loading. It switches to that scene once the scene reports ready. The loader
 * coroutine is stepped by hand: once in OnExecute, then once per OnUpdate until it ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Nordatro;

namespace InviteSerial
{
    public class InviteSerialAction : SceneActionTask
    {
        private IEnumerator loadStart = null;

        protected override void OnExecute()
        {
            loadStart = LoadStart();
            // The first step runs at once, so when the manager already exists LoadStart is called
            // in this same frame.
            loadStart.MoveNext();
        }

        protected override void OnUpdate()
        {
            if (loadStart != null)
            {
                // While the coroutine still has steps left, readiness is not checked.
                if (loadStart.MoveNext())
                    return;

                loadStart = null;
            }

            if (InviteSerialManager.Scene.IsReady)
                SwitchScene(InviteSerialManager.Scene);
        }

        private IEnumerator LoadStart()
        {
            if (!SingletonMonoBehaviour<InviteSerialManager>.HasInstance)
            {
                SceneFront.TryShowLoading(true, true);
                var load = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("InviteSerial", LoadSceneMode.Additive);
                while (!load.isDone)
                    yield return null;
            }

            InviteSerialManager.Scene.LoadStart();
        }
    }
}
