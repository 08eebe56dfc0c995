/*
 * Runs one storage step chosen by type. Storage loads the storage background and puts the
 * collection UI into storage mode. Submit sends the weapon ids to move in and out of the depot to
 * the server. Reset clears the storage selection. OnExecute picks a coroutine and then calls
 * OnUpdate at once, so a step that finishes without yielding ends the action in the same call.
 * Later frames keep stepping the coroutine until it is exhausted, and then EndAction is called.
 */
using System.Collections;
using Nordatro;
using Model;

namespace CollectionEngine.Task
{

/// <summary>倉庫アクション</summary>
public class StorageAction : CollectionActionTask
{
    /// <summary>倉庫管理タイプ</summary>
    public enum Type
    {        
        /// <summary>倉庫</summary>
        Storage,

        /// <summary>送信</summary>
        Submit,

        /// <summary>リセット</summary>
        Reset
    }

    /// <summary>注意文言</summary>
    const string CautionText = "秘書、装備中、魔核崩壊した魔剣は倉庫に入れることはできません";

    /// <summary>処理タイプ</summary>
    public Type type;

    /// <summary>コルーチン</summary>
    IEnumerator enumerator = null;

    /// <summary>実行説明</summary>
    protected override string info { get { return "Storage" + type; } }

    /// <summary>開始処理</summary>
    protected override void OnExecute()
    {
        // 倉庫判定
        if (type == Type.Storage)
        {
            // ロード
            enumerator = Load();
        }

        // 送信判定
        if (type == Type.Submit)
        {
            // 倉庫送信
            enumerator = Submit();
        }

        // リセット判定
        if (type == Type.Reset)
        {
            // リセット
            CollectionScene.Data.ClearStorage();
            // Reset needs no coroutine, so enumerator stays null and the OnUpdate call below ends
            // the action during this same OnExecute.
            WeaponListUpdate = true;
        }

        // 更新処理
        OnUpdate();
    }

    /// <summary>更新処理</summary>
    protected override void OnUpdate()
    {
        // コルーチン判定
        if (enumerator != null && !enumerator.MoveNext())
        {
            // Once MoveNext returns false the coroutine is finished. Clearing it lets the check
            // below end the action in the same frame.
            enumerator = null;
        }

        // 終了
        if (enumerator == null)
        {
            EndAction();
        }
    }

    /// <summary>倉庫ロード</summary>
    IEnumerator Load()
    {
        // The loading overlay stays up for the whole load. The background asset load is stepped by
        // polling its enumerator once per frame.
        SceneFront.TryShowLoading(true);

        // 背景ロード
        var loadBG = CollectionScene.Asset.LoadStorageBG();
        while (loadBG.MoveNext())
        {
            yield return null;
        }

        // 背景を取得する
        var mat = CollectionScene.Asset.StorageBG();

        // 背景を設定する
        CollectionScene.UI.EnableBackground(true);
        CollectionScene.UI.SetBackground(mat);

        // 注意文言表示
        CollectionScene.UI.SetMessage(CautionText);

        // メニュー情報
        CollectionScene.UI.Menu.EnableStorageButton(true);
        CollectionScene.UI.Menu.SetHeader("title_warehouse");

        // リストを設定する
        CollectionScene.UI.WeaponList.Setup();

        SceneFront.TryShowLoading(false);
    }

    /// <summary>倉庫送信</summary>
    IEnumerator Submit()
    {
        SceneFront.TryShowLoading(true);

		// 送受信情報を取得
		int[] inIds = null, outIds = null;
		// GetApiData fills the ids to move into and out of the depot. When both are null or empty,
		// no request is sent.
		CollectionScene.Data.GetApiData(out inIds, out outIds);

		// 送受信が必要ない場合
		if (inIds.IsNullOrEmpty() && outIds.IsNullOrEmpty())
		{
			// With nothing to send, the weapon data is still cleared and the overlay hidden, so
			// both exits leave the same state.
			CollectionScene.Data.ClearWeapon();
			SceneFront.TryShowLoading(false);
			yield break;
		}

		// 送受信判定
		bool isApi = true;

        // 倉庫送信API
        ApiCall.TakeInAndOutFromDepot(inIds, outIds, _ =>
		{
			// The callback only drops the flag. Its argument is ignored, so the code after the
			// wait runs the same for any response the callback reports.
			isApi = false;
		});
		
		// 通信待ち
		while (isApi)
		{
			// Polls once per frame until the API callback runs. Until then neither the coroutine
			// nor the action ends.
			yield return null;
		}

        // 武器クリア
        CollectionScene.Data.ClearWeapon();

		SceneFront.TryShowLoading(false);
	}
}
}
