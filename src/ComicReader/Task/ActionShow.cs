using Nordatro;
using Model;

namespace ComicReader.Task
{

/// <summary>表示アクション</summary>
public class ActionShow : ComicActionTask
{

    /// <summary>実行説明</summary>
    protected override string info { get { return "Show"; } }

    /// <summary>開始処理</summary>
    protected override void OnExecute()
    {
        // コミックIDを取得する
        var comicId = ComicManager.State.ComicId;

        // データを取得する
        var state = StoryData.GetComicState(comicId);

        // 未開封の場合
        if (state == StoryData.State.Unread)
        {
            // 開いた状態にしておく
            StoryData.SaveComicState(comicId, StoryData.State.Reading);

            // 開封演出を表示する
            ComicManager.UI.PageMenu.SetActive(true);
        }
    }
}
}
