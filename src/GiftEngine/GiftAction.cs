/*
 * Scene task that enters the gift scene: on execute it starts LoadStart, which additively loads
 * the Gift scene only when no GiftManager instance exists yet and then calls GiftScene.LoadStart.
 * OnUpdate keeps stepping that iterator until it is done, then switches scenes as soon as
 * GiftScene reports IsReady.
 */
using System.Collections;
using Nordatro;
using UnityEngine;

namespace GiftEngine
{
    public class GiftAction : Nordatro.SceneActionTask
    {
        private IEnumerator loadStart;

        protected override void OnExecute()
        {
            this.loadStart = LoadStart();
            // The first step runs right away, so the loading indicator and scene load begin in the
            // same frame as execution.
            this.loadStart.MoveNext();
        }

        protected override void OnUpdate()
        {
            if (this.loadStart != null)
            {
                if (this.loadStart.MoveNext())
                {
                    return;
                }

                this.loadStart = null;
            }

            if (GiftManager.Scene.IsReady)
            {
                SwitchScene(GiftManager.Scene);
            }
        }

        private IEnumerator LoadStart()
        {
            if (!Nordatro.SingletonMonoBehaviour<GiftManager>.HasInstance)
            {
                SceneFront.TryShowLoading(true);
                AsyncOperation load = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Gift", UnityEngine.SceneManagement.LoadSceneMode.Additive);

                while (!load.isDone)
                {
                    yield return null;
                }
            }

            // Runs on both paths, so re-entering an already loaded scene still resets its load
            // flags.
            GiftManager.Scene.LoadStart();
        }
    }
}
