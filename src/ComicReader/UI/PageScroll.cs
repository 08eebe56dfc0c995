/*
 * Hosts the comic's page scroll. Setup clears PageEnded, sizes the infinite scroll to the page
 * count, moves to normalized position 1 and restores alpha 1. Page number 0 counts as the last
 * page: it sets PageEnded, and IsLastPage and OnMenu test for it. Update stores the lowest
 * negative position in turnPos while the view is pulled past the end, for example -0.05. Once the
 * position rises above that value, Update resets turnPos to 0 and shows the end menu.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Nordatro;

namespace ComicReader.UI
{

/// <summary>ページスクロール</summary>
public class PageScroll : MonoBehaviour
{
    //インスペクタからの設定項目
    [SerializeField] FixedScrollRect scroll = null;		// スクロール
    [SerializeField] InfiniteScroll infinite = null;	// 無限スクロール
    [SerializeField] CanvasGroup canvasGroup = null;	// キャンバスグループ

    /// <summary>ターンポシション</summary>
    float turnPos = 0;
        
    /// <summary>アクティブ設定</summary>
    public void SetActive(bool value)
    {
        gameObject.SetActive(value);
    }

    /// <summary>セットアップ</summary>
    public void Setup(int count)
    {
        // 終了を初期化
        ComicManager.State.PageEnded = false;

        // スクロールをセットアップ
        infinite.Setup(count);

        // ポジションを初期化する
        scroll.NormalizePosition = 1.0f;

        // アルファ値を初期化する
        canvasGroup.alpha = 1.0f;
    }

    /// <summary>ページ更新</summary>
    public void OnUpdateItem(int num, GameObject obj)
    {
        // ページを設定する
        var page = obj.GetComponent<Page>();
        // Items map in reverse: with 10 pages, item 0 shows page 9 and item 9 shows page 0.
        page.Setup(infinite.maximumItemCont - (num + 1));
    }

    /// <summary>ページ番号取得</summary>
    public void OnPageNumber(int num)
    {
        // ページ番号を記録
        ComicManager.State.PageNumber = num;

        // 最終ページを取得した場合
        if (num == 0)
        {
            // Only Setup clears PageEnded again, so once page 0 is reached ActionClose can mark
            // the comic finished.
            ComicManager.State.PageEnded = true;
        }
    }

    /// <summary>ページ終了取得</summary>
    public bool IsLastPage()
    {
		return ComicManager.State.PageNumber == 0;
    }

    /// <summary>更新処理</summary>
    void Update()
    {
        // ポジションを取得
        var pos = scroll.NormalizePosition;

        // ポジションの場合
        if (pos < 0.0f && pos < turnPos)
        {
            // ターンポジションで記憶
            turnPos = scroll.NormalizePosition;
        }
        else if (turnPos < 0.0f && turnPos < pos)
        {
            // ターンポジションをリセット
            turnPos = 0;

            // 最終表示を行う
            ComicManager.UI.EndMenu.SetActive(true);
        }
    }

    /// <summary>メニュー表示</summary>
    public void OnMenu()
    {
        // ページ情報を取得
        var pageNumber = ComicManager.State.PageNumber;

        // コミック情報を取得する
        var comicId = ComicManager.State.ComicId;
        var state = StoryData.GetComicState(comicId);

        // 終了判定
        var isEnd = state == StoryData.State.Finished || pageNumber == 0;

        // エンドメニューを表示
        if (isEnd)
        {
            // OnMenu shows the end menu only for finished comics or at page 0; the overscroll
            // check in Update shows it without those checks.
            ComicManager.UI.EndMenu.SetActive(true);
        }
    }

    /// <summary>非表示トゥイーン</summary>
    public Tween HideTween()
    {
        // Fades the whole page group over 0.5 seconds. Setup restores alpha 1 for the next comic.
        return canvasGroup.DOFade(0, 0.5f);
    }
}
}
