/*
 * A scene task that enters the supply screen. OnExecute starts a loading coroutine, and OnUpdate
 * steps it by hand once per update. After the coroutine finishes, the task switches to the supply
 * scene as soon as that scene reports ready. The scene is loaded additively, with a loading
 * display, only when its manager does not exist yet.
 */
using Nordatro;
using Model;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Supply
{
    public class SupplyAction : SceneActionTask
    {
        private IEnumerator loadStart = null;

        protected override void OnExecute()
        {
            this.loadStart = LoadStart();
            // The first step runs at once, so the loading display and the async load begin inside
            // OnExecute.
            this.loadStart.MoveNext();
        }

        protected override void OnUpdate()
        {
            if (this.loadStart != null)
            {
                if (this.loadStart.MoveNext()) return;
                this.loadStart = null;
            }

            if (SupplyManager.Scene.IsReady) SwitchScene(SupplyManager.Scene);
        }

        private IEnumerator LoadStart()
        {
            if (!SupplyManager.HasInstance)
            {
                SceneFront.TryShowLoading(true, true);
                var load = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Supply", LoadSceneMode.Additive);
                while (!load.isDone) yield return null;
            }

            SupplyManager.Scene.LoadStart();
        }
    }
}
