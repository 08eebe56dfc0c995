/*
 * Node-canvas action that shows the loading overlay and fetches the guild whose id the scene
 * manager holds, stepping the fetch as an enumerator once per OnUpdate. After the request's
 * callback has filled the detail panel, it sends Show on each update while startFlag is set.
 */
using System.Collections;
using LegacyNodeCanvas;
using Nordatro;

namespace GuildDetailEngine
{
    [Category("GuildDetail")]
    public class GuildDetailLoadAction : ActionTask
    {
        /// <summary>
        /// Enumerator advanced by hand in OnUpdate rather than by StartCoroutine; null once
        /// finished.
        /// </summary>
        IEnumerator loadData;

        protected override void OnExecute()
        {
            SceneFront.TryShowLoading(true, true);

            loadData = LoadData();
        }

        protected override void OnUpdate()
        {
            if (loadData == null)
            {
                // If OnClose cleared startFlag during loading, Show is not sent.
                if (SingletonMonoBehaviour<GuildDetailSceneManager>.Instance.startFlag)
                {
                    SingletonMonoBehaviour<GuildDetailSceneManager>.Instance.SendEvent(GuildDetailSceneManager.SceneSendKey.Show);
                }
            }
            else if (!loadData.MoveNext())
            {
                // Dropping the finished enumerator switches OnUpdate to the Show check on later
                // frames.
                loadData = null;
            }
        }

        protected override void OnStop()
        {

        }

        IEnumerator LoadData()
        {
            bool isApi = true;

            ApiCall.GetGuild(SingletonMonoBehaviour<GuildDetailSceneManager>.Instance.guildId, (result) =>
            {
                SingletonMonoBehaviour<GuildDetailSceneManager>.Instance.Detail.Setup(result);

                isApi = false;
            });

            // Yields one frame at a time until the GetGuild callback has set up the detail panel
            // and cleared isApi.
            while(isApi)
            {
                yield return null;
            }
        }
    }
}
