/*
 * Task that starts displaying the venue: it plays the event's BGM, hides the loading screen,
 * activates the UI and fills it with the stored event data. Back returns to home.
 */
using Nordatro;

namespace EventVenue.Task
{
    using Model;
    using NodeCanvas.Framework;
    using ParadoxNotion.Design;

    /// <summary>
    /// 表示開始.
    /// </summary>
    public class ActionShow : EventVenueActionTask
    {
        protected override string info { get { return "Show"; } }

        protected override void OnExecute()
        {
            base.OnExecute();

            // セットアップ.
            EventTop data = EventVenueManager.Data.EventData;

            // BGM.
            SoundController.PlayBGM(data.bgm_id);

            // ローディングを隠す.
            SceneFront.TryShowLoading(false, true);

            // 表示切り替え.
            EventVenueManager.UI.SetActive(true);
            // Requires EventData to have been stored by the load task beforehand.
            EventVenueManager.UI.Setup(data);
        }

        protected override void OnBack()
        {
            // ホームへ.
            SceneManager.TrySendEvent(SceneSendKey.Home);
        }
    }
}
