/*
 * Closes the comic over several frames. It marks the comic finished if the last page was reached,
 * runs the close callback, and fades out the pages while both menus finish hiding. It then clears
 * the page cache, restores the saved BGM, fades the background out, and waits for the asset to
 * stop loading before ending the action. OnExecute runs the first step at once, and OnUpdate steps
 * the rest each frame.
 */
using System.Collections;
using DG.Tweening;
using Nordatro;
using Nordatro.Sound;
using Model;

namespace ComicReader.Task
{

/// <summary>クローズアクション</summary>
public class ActionClose : ComicActionTask
{

    /// <summary>コルーチン</summary>
    IEnumerator enumerator;

    /// <summary>実行説明</summary>
    protected override string info { get { return "Close"; } }

    /// <summary>開始処理</summary>
    protected override void OnExecute()
    {
        // レシーバを有効化
        ComicManager.UI.EnableReceiver(true);

        // コルーチンを設定する
        enumerator = CloseAction();

        // 開始させる
        enumerator.MoveNext();
    }

    /// <summary>更新処理</summary>
    protected override void OnUpdate()
    {
        // コルーチン判定
        if (enumerator != null && !enumerator.MoveNext())
        {
            enumerator = null;
        }

        // 終了
        if (enumerator == null)
        {
            EndAction();
        }
    }

    /// <summary>クローズ演出</summary>
    IEnumerator CloseAction()
    {
        // コミック状態を更新する
        var comicId = ComicManager.State.ComicId;
        var state = StoryData.GetComicState(comicId);
        // A comic already marked finished is left as it is. Otherwise Finished is saved only if
        // PageEnded was set by reaching page 0.
        if (state != StoryData.State.Finished)
        {
            // 全部表示した状態の場合
            if (ComicManager.State.PageEnded)
            {
                StoryData.SaveComicState(comicId, StoryData.State.Finished);
            }
        }
        
        // 閉じる時の処理
        ComicManager.Instance.CallOnClose();

        // フェードを開始
        var pageTween = ComicManager.UI.PageScroll.HideTween();

        // 各UIを閉じる
        ComicManager.UI.PageMenu.CloseMenu();
        // Both menus start their close animation and deactivate themselves when the Hide state
        // ends; the loops below wait for that.
        ComicManager.UI.EndMenu.CloseMenu();

        // 再生中の間
        while (pageTween.IsPlaying())
        {
            yield return null;
        }

        // 非アクティブ待ち
        while (ComicManager.UI.PageMenu.IsActive)
        {
            yield return null;
        }

        // 非アクティブ待ち
        while (ComicManager.UI.EndMenu.IsActive)
        {
            yield return null;
        }

        ComicManager.UI.PageScroll.SetActive(false);

        // アセットを破棄
        ComicManager.Asset.Clear();

        // BGMを戻す
        var id = ComicManager.State.ReturnBgmId;
        // ReturnBgmId is reset to 0 so a later close doesn't replay it. A value of 0 means there
        // is nothing to restore.
        ComicManager.State.ReturnBgmId = 0;
        if (0 < id)
        {
            SoundController.PlayBGM(id);
        }

        // フェードを開始
        var bgTween = ComicManager.UI.Background.HideTween();

        // 再生中の間
        while (bgTween.IsPlaying())
        {
            yield return null;
        }

        // ロード待ち
        while (ComicManager.Asset.Loading)
        {
            // Clear flagged every page for a sweep, so this waits until UpdateLoadPage has
            // finished any running load and run that sweep.
            yield return null;
        }
    }
}
}
