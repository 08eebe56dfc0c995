/*
 * Loads the additive "Item" scene when no ItemManager exists yet, marks its scene as loading, and
 * switches to it once ready. The loader coroutine is stepped once in OnExecute and then once per
 * OnUpdate until it ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Nordatro;

namespace Item
{
    public class ItemAction : SceneActionTask
    {
        private IEnumerator loadStart = null;

        protected override void OnExecute()
        {
            loadStart = LoadStart();
            // Stepped at once, so an existing manager gets LoadStart in this same frame.
            loadStart.MoveNext();
        }

        protected override void OnUpdate()
        {
            if (loadStart != null)
            {
                // Readiness is checked only after the coroutine has run out.
                if (loadStart.MoveNext())
                    return;

                loadStart = null;
            }

            if (ItemManager.Scene.IsReady)
                SwitchScene(ItemManager.Scene);
        }

        private IEnumerator LoadStart()
        {
            if (!SingletonMonoBehaviour<ItemManager>.HasInstance)
            {
                SceneFront.TryShowLoading(true, true);
                var load = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Item", LoadSceneMode.Additive);
                while (!load.isDone)
                    yield return null;
            }

            ItemManager.Scene.LoadStart();
        }
    }
}
