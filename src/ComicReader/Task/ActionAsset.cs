using NodeCanvas.Framework;
using ParadoxNotion.Design;
using ComicReader;

namespace ComicReader.Task
{

/// <summary>アセット更新アクション</summary>
public class ActionAsset : ComicActionTask
{
    /// <summary>更新処理</summary>
    protected override void OnUpdate()
    {
        // アセットをアップデート
        ComicManager.Asset.UpdateLoadPage();
    }

}
}
