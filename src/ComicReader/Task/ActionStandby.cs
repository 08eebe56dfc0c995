/*
 * Idle state between comics. OnExecute hides the whole UI, sets the background alpha to 0, hides
 * the page scroll and both menus, and then fires the finish callback. OnUpdate ends the action
 * once Show sets IsActive, and OnStop turns the UI back on.
 */
using Nordatro;

namespace ComicReader.Task
{

/// <summary>スタンバイアクション</summary>
public class ActionStandby : ComicActionTask
{

    /// <summary>実行説明</summary>
    protected override string info { get { return "Standby"; } }

    /// <summary>開始処理</summary>
    protected override void OnExecute()
    {
        // 無効化する
        ComicManager.UI.SetActive(false);
        ComicManager.UI.EnableReceiver(false);
        // Alpha 0 is the starting point for ActionSetup's fade-in.
        ComicManager.UI.Background.SetAlpha(0);
        ComicManager.UI.PageScroll.SetActive(false);
        ComicManager.UI.PageMenu.SetActive(false);
        ComicManager.UI.EndMenu.SetActive(false);

        // 終了時のコールバックを呼び出す
        ComicManager.Instance.CallOnFinish();
    }

    /// <summary>更新処理</summary>
    protected override void OnUpdate()
    {
        // アクティブになった場合終了
        if (ComicManager.State.IsActive)
        {
            EndAction();
        }
    }

    /// <summary>停止処理</summary>
    protected override void OnStop()
    {
        // 有効化する
        ComicManager.UI.SetActive(true);
    }

}
}
