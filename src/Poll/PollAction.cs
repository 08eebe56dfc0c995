/*
 * Scene action that makes sure the Poll scene is loaded, starts its loading, and switches to it
 * once it reports ready.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Poll
{
    public class PollAction : Nordatro.SceneActionTask
    {
        private IEnumerator loadStart;

        /// <summary>
        /// The first MoveNext runs right away, so the loading overlay and scene load start in the
        /// same frame that the task executes.
        /// </summary>
        protected override void OnExecute()
        {
            loadStart = LoadStart();
            loadStart.MoveNext();
        }

        protected override void OnUpdate()
        {
            if(loadStart != null)
            {
                // Steps the loader once per update until it ends. Until then the readiness check
                // below is skipped.
                if (loadStart.MoveNext())
                {
                    return;
                }
                else
                {
                    loadStart = null;
                }
            }
            // Checked on every update after loading ends, and SwitchScene is called whenever
            // IsReady is true.
            if(PollManager.Scene.IsReady)
            {
                SwitchScene(PollManager.Scene);
            }
        }

        private IEnumerator LoadStart()
        {
            // The Poll scene is loaded additively, and only when no PollManager exists yet. On
            // later visits the existing instance is reused and only LoadStart runs.
            if(!PollManager.HasInstance)
            {
                Nordatro.SceneFront.TryShowLoading(true, true);
                var load = SceneManager.LoadSceneAsync("Poll", LoadSceneMode.Additive);
                while(!load.isDone)
                {
                    // Waits one frame at a time until Unity reports that the asynchronous load is
                    // done.
                    yield return null;
                }
            }
            PollManager.Scene.LoadStart();
        }
    }
}
