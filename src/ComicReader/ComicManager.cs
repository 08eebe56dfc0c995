/*
 * ComicFSM exposes the comic state machine's blackboard variables (active flag, comic id, page
 * number, page-ended flag and the BGM to restore) as typed properties. Tasks and UI share their
 * state through these properties. ComicManager is the scene singleton that owns this state, the UI
 * canvas and one ComicAsset. Show loads the ComicReader scene additively when no instance exists,
 * then sets the active flag and comic id and stores the close and finish callbacks. The tasks
 * react to the active flag and call CallOnClose and CallOnFinish, and each call fires its callback
 * at most once.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using SceneManager = UnityEngine.SceneManagement.SceneManager;
using Nordatro;

namespace ComicReader
{

/// <summary>状態管理</summary>
[Serializable]
public class ComicFSM
{
    /// <summary>ステートマシン</summary>
    [SerializeField] NodeCanvas.StateMachines.FSMOwner owner = null;

    /// <summary>アクティブ管理</summary>
    public bool IsActive
    {
        // Each property reads or writes a blackboard variable by name, so these names must match
        // the variables on the FSM's blackboard.
        get { return owner.blackboard.GetValue<bool>("active"); }
        set { owner.blackboard.SetValue("active", value); }
    }

    /// <summary>コミックID</summary>
    public int ComicId
    {
        get { return owner.blackboard.GetValue<int>("comic_id"); }
        set { owner.blackboard.SetValue("comic_id", value); }
    }

    /// <summary>戻り値BGM ID</summary>
    public int ReturnBgmId
    {
        get { return owner.blackboard.GetValue<int>("return_bgm_id"); }
        set { owner.blackboard.SetValue("return_bgm_id", value); }
    }

    /// <summary>ページ番号</summary>
    public int PageNumber
    {
        get { return owner.blackboard.GetValue<int>("page_number"); }
        set { owner.blackboard.SetValue("page_number", value); }
    }

    /// <summary>ページ終了管理</summary>
    public bool PageEnded
    {
        get { return owner.blackboard.GetValue<bool>("page_ended"); }
        set { owner.blackboard.SetValue("page_ended", value); }
    }
}

/// <summary>コミックマネージャ</summary>
public class ComicManager : SingletonMonoBehaviour<ComicManager>
{
    /// <summary>Comic状態</summary>
    public static ComicFSM State { get { return Instance.comicFSM; } }

    /// <summary>アセット</summary>
    public static ComicAsset Asset { get { return Instance.asset; } }

    /// <summary>UI</summary>
    public static ComicReader.UI.UICanvas UI { get { return Instance.uiCanvas; } }

    /// <summary>Comic状態</summary>
    [SerializeField] ComicFSM comicFSM = null;

    /// <summary>UIキャンバス</summary>
    [SerializeField] ComicReader.UI.UICanvas uiCanvas = null;

    /// <summary>アセット</summary>
    ComicAsset asset = new ComicAsset();

    /// <summary>閉じる時のコールバック</summary>
    Action onClose;

    /// <summary>終了時のコールバック</summary>
    Action onFinish;
    
    /// <summary>表示</summary>
    public static void Show(int comicId, Action onClose = null, Action onFinish = null)
    {
        // シーンロード開始
        Nordatro.Coroutine.Start(LoadScene(comicId, onClose, onFinish));
    }
    
    /// <summary>シーンロード</summary>
    static IEnumerator LoadScene(int comicId, Action onClose, Action onFinish)
    {
        // 存在しない場合
        if (!HasInstance)
        {
            // The scene is loaded only when no instance exists; later calls reuse it and only
            // reset the state and callbacks. ActionSetup.OnStop hides this loading overlay again.
            SceneFront.TryShowLoading(true);

            // シーンを生成する
            var load = SceneManager.LoadSceneAsync("ComicReader", LoadSceneMode.Additive);

            // シーン読み込み
            while (!load.isDone)
            {
                yield return null;
            }
        }

        // アクティブ指定
        State.IsActive = true;
        // Setting IsActive ends ActionStandby's wait. The comic id is then read by the setup, show
        // and close tasks.
        State.ComicId = comicId;

        // クローズ処理を設定
        Instance.onClose = onClose;

        // 終了処理を設定
        Instance.onFinish = onFinish;
    }
    
    /// <summary>コミックを閉じる</summary>
    public void Close()
    {
        // アクティブ解除
        State.IsActive = false;
    }

    /// <summary>閉じる時の呼び出し</summary>
    public void CallOnClose()
    {
        // 無い場合
        if (onClose == null) return;

        // コール
        onClose();
        // The callback is cleared after it fires, so a second call does nothing until Show stores
        // a new one.
        onClose = null;
    }

    /// <summary>終了時の呼び出し</summary>
    public void CallOnFinish()
    {
        // 無い場合
        if (onFinish == null) return;

        // コール
        onFinish();
        // Cleared the same way, so the finish callback fires once per Show.
        onFinish = null;
    }
}

}
