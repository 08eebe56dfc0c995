/*
 * Scene action that loads the additive "Formation" scene if needed, marks it as loading, and
 * switches to it once it reports ready. Loading is a coroutine stepped by hand. OnExecute advances
 * it once, and then each OnUpdate advances it until it finishes before checking readiness.
 */
using Nordatro;
using System.Collections;
using UnityEngine.SceneManagement;

namespace Formation
{
    public class FormationAction : SceneActionTask
    {
        private IEnumerator loadStart = null;

        protected override void OnExecute()
        {
            loadStart = LoadStart();
            // The first MoveNext runs up to the first yield, so the loading screen and the async
            // load start at once.
            loadStart.MoveNext();
        }

        protected override void OnUpdate()
        {
            if(loadStart != null)
            {
                // While loading is still in progress, the ready check is skipped for this frame.
                if (loadStart.MoveNext()) { return; }
                else
                {
                    loadStart = null;
                }
            }

            if(FormationManager.Scene.IsReady)
            {
                SwitchScene(FormationManager.Scene);
            }
        }

        private IEnumerator LoadStart()
        {
            // If the scene already exists, loading is skipped and the coroutine goes straight to
            // LoadStart, which still resets IsReady to false.
            if (!FormationManager.HasInstance)
            {
                SceneFront.TryShowLoading(true, true);

                var load = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Formation", LoadSceneMode.Additive);
                while (!load.isDone)
                {
                    yield return null;
                }
            }

            // Sets IsLoad and clears IsReady. IsReady becomes true again only when ActionDeck
            // calls LoadFinish after the deck data arrives.
            FormationManager.Scene.LoadStart();
        }
    }
}
