/*
 * Prepares a comic for reading. It shows the loading overlay and the receiver, then, over several
 * frames, fades the background in while the page names load. It records the playing BGM so that
 * ActionClose can restore it, stops the BGM, and shows the page scroll sized to the page count.
 * OnStop hides the overlay and the receiver again when the action stops.
 */
using System.Collections;
using DG.Tweening;
using Nordatro;
using Model;

namespace ComicReader.Task
{

/// <summary>セットアップアクション</summary>
public class ActionSetup : ComicActionTask
{

    /// <summary>コルーチン</summary>
    IEnumerator enumerator;

    /// <summary>実行説明</summary>
    protected override string info { get { return "Setup"; } }

    /// <summary>開始処理</summary>
    protected override void OnExecute()
    {
        // ロード開始
        SceneFront.TryShowLoading(true);

        // レシーバを有効化
        ComicManager.UI.EnableReceiver(true);

        // コルーチンを設定する
        enumerator = SetupComic();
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

    /// <summary>更新を中断する</summary>
    protected override void OnStop()
    {
        // ロードを終了
        SceneFront.TryShowLoading(false);

        // レシーバを無効化
        ComicManager.UI.EnableReceiver(false);
    }

    /// <summary>コミックセットアップ</summary>
    IEnumerator SetupComic()
    {
        // コミックIDを取得する
        var comicId = ComicManager.State.ComicId;

        // フェードインを開始する
        var bgTween = ComicManager.UI.Background.ShowTween();

        // ロード待機
        var loadComic = ComicManager.Asset.LoadComic(comicId);
        // The asset load and the fade run side by side; the fade is waited for after loading, so
        // the longer of the two sets the delay.
        while (loadComic.MoveNext())
        {
            yield return null;
        }

        // 再生中の間
        while (bgTween.IsPlaying())
        {
            yield return null;
        }

        // 現在のBGMを記録
        ComicManager.State.ReturnBgmId = SoundController.PlayBgmId;
        // The id is saved before the BGM is stopped, so the close step can play it again.
        SoundController.StopBGM(0.5f);
        
        // ページ最大値を設定する
        ComicManager.UI.PageScroll.SetActive(true);
        // PageCount depends on pageNames, which LoadComic has set by the time the wait above ends.
        ComicManager.UI.PageScroll.Setup(ComicManager.Asset.PageCount);
    }
}
}
