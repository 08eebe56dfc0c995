/*
 * Scene task that opens the blacksmith scene. OnExecute creates the LoadStart coroutine and steps
 * it once. OnUpdate steps it on each later update, and after it finishes, switches to
 * BlacksmithManager.Scene once that scene reports ready. LoadStart additively loads the
 * "Blacksmith" scene, with the loading screen shown, only when no manager instance exists yet,
 * then calls LoadStart on the scene.
 */
namespace Blacksmith
{
    using Nordatro;
    using System.Collections;
    using UnityEngine.SceneManagement;

    public class BlacksmithAction : SceneActionTask
    {
        private IEnumerator loadStart;

        protected override void OnExecute()
        {
            loadStart = LoadStart();
            // Stepping once here starts the work in the same call instead of waiting for the first
            // update.
            loadStart.MoveNext();
        }

        protected override void OnUpdate()
        {
            if(loadStart != null) {
                if(loadStart.MoveNext()) {
                    return;
                } else {
                    // Clearing the reference marks the load as done, so later updates go straight
                    // to the readiness check.
                    loadStart = null;
                }
            }
            if (BlacksmithManager.Scene.IsReady) {
                SwitchScene(BlacksmithManager.Scene);
            }
        }

        private IEnumerator LoadStart()
        {
            if (!BlacksmithManager.HasInstance) {
                SceneFront.TryShowLoading(true, true);
                var load = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Blacksmith", LoadSceneMode.Additive);
                while (!load.isDone) {
                    yield return null;
                }
            }
            BlacksmithManager.Scene.LoadStart();
        }
    }
}
