/*
 * Final takeover step: sets GameData.Takeover, opens the Result panel, and once that panel closes
 * shows a restart confirmation whose accept reloads the Title scene.
 */
using UnityEngine.SceneManagement;
using TitleEngine.UI;

namespace TitleEngine.Task
{
    public class ActionResult : TakeoverActionTask
    {
        protected override string info
        {
            get { return "Result"; }
        }

        protected override void OnExecute()
        {
            Nordatro.GameData.Takeover = true;
            Result result = TitleScene.Front.Takeover.Result;
            result.SetActive(true);
            result.onClose = OnClose;
        }

        void OnClose()
        {
            Nordatro.SceneFront.TryShowConfirm("引き継ぎが完了しました。\n再起動します。", () => { SceneManager.LoadScene("Title"); });
        }
    }
}
