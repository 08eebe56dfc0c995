/*
 * Scene task that loads the EventVenue scene additively when no venue manager exists yet, then
 * starts the venue's loading. It switches to the venue once the venue reports ready.
 */
using Nordatro;

namespace EventVenue
{
    using NodeCanvas.Framework;
    using ParadoxNotion.Design;
    using System.Collections;
    using UnityEngine;
    using UnityEngine.SceneManagement;

    /// <summary>
    /// EventVenueシーンへの移動、またはアップデートのみ.
    /// </summary>
    public class EventVenueAction : SceneActionTask
    {
        private IEnumerator loadStart;

        protected override void OnExecute()
        {
            loadStart = LoadStart();
            // The first step runs right away, so the loading screen and the scene load request
            // start within OnExecute.
            loadStart.MoveNext();
        }

        protected override void OnUpdate()
        {
            if (loadStart != null)
            {
                if (loadStart.MoveNext())
                {
                    return;
                }
                // Clearing the coroutine lets later updates go straight to the readiness check.
                loadStart = null;
            }

            // Polled every update until the venue scene reports ready.
            if (EventVenueManager.Scene.IsReady)
            {
                SwitchScene(EventVenueManager.Scene);
            }
        }

        private IEnumerator LoadStart()
        {
            // When the manager already exists, the scene load is skipped and only the venue's load
            // flag is raised.
            if (!SingletonMonoBehaviour<EventVenueManager>.HasInstance)
            {
                SceneFront.TryShowLoading(true, true);
                AsyncOperation load = SceneManager.LoadSceneAsync("EventVenue", LoadSceneMode.Additive);
                while (!load.isDone)
                {
                    yield return null;
                }
            }
            EventVenueManager.Scene.LoadStart();
        }
    }
}
