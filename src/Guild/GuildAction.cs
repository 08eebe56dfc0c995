/*
 * Scene task that enters the guild portal: LoadStart additively loads the GuildPortal scene only
 * if no GuildManager exists yet, then calls GuildManager.Scene.LoadStart. OnUpdate finishes the
 * iterator first, then switches scenes once the guild scene reports IsReady.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Guild
{
    public class GuildAction : Nordatro.SceneActionTask
    {
        private IEnumerator loadStart;

        protected override void OnExecute()
        {
            this.loadStart = LoadStart();
            // Advancing once at execute starts the load in the same frame.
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

                // Clearing the iterator stops it being stepped again, so from then on each update
                // only checks IsReady.
                this.loadStart = null;
            }

            if (GuildManager.Scene.IsReady)
            {
                SwitchScene(GuildManager.Scene);
            }
        }

        private IEnumerator LoadStart()
        {
            if (!Nordatro.SingletonMonoBehaviour<GuildManager>.HasInstance)
            {
                Nordatro.SceneFront.TryShowLoading(true);
                AsyncOperation load = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("GuildPortal", UnityEngine.SceneManagement.LoadSceneMode.Additive);

                while (!load.isDone)
                {
                    yield return null;
                }
            }

            GuildManager.Scene.LoadStart();
        }
    }
}
