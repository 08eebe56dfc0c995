/*
 * Drives one weapon cell in the collection grid. Setup looks up the user's copy of the weapon, or
 * falls back to the master entry when there is none, and sets the icons, frame, rarity, remodel
 * badge and masks. It then starts a face-image coroutine that Update steps each frame until the
 * texture appears. Setup also computes storageLock, which the click handler reads later: in
 * storage mode a click toggles the weapon's storage selection unless it is locked, and otherwise
 * it opens the status screen. The cell keeps its base set so that clicks can look the user weapon
 * up again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Nordatro;
using Nordatro.Sound;
using Nordatro.UI;
using WeaponStatus;

namespace CollectionEngine.UI
{
/// <summary>武器パーツスクリプト</summary>
public class WeaponParts : MonoBehaviour
{
    //インスペクタからの設定項目
    [SerializeField] UIDragRect drag = null;			// ドラッグ取得(監視対象の変数)
    [SerializeField] RawImage faceImage = null;			// 武器イメージ
    [SerializeField] Image flameImage = null;			// 枠
    [SerializeField] GameObject assistantIcon = null;	// アシスタント
    [SerializeField] GameObject memoryIcon = null;		// 記憶
    [SerializeField] GameObject loadingIcon = null;		// ロード中
    [SerializeField] GameObject lockIcon = null;		// ロック
    [SerializeField] GameObject equipIcon = null;		// 装填中
    [SerializeField] GameObject equipMask = null;		// 装填不可
    [SerializeField] GameObject storageIcon = null;		// 倉庫
    [SerializeField] GameObject storageMask = null;		// 倉庫入れ
    [SerializeField] Image remodelIcon = null;			// 改造
    [SerializeField] Image rarityIcon = null;			// レア度
    /// <summary>
    /// Indexed by evolve_count minus 1. Counts outside the array hide the remodel badge.
    /// </summary>
    [SerializeField] Sprite[] remodelSprites = null;	// 改造スプライト
    /// <summary>
    /// Index 0 is the frame for weapons the user doesn't own; index 1 is the frame for owned ones.
    /// </summary>
    [SerializeField] Sprite[] flameSprites = null;		// 枠スプライト
        
    /// <summary>顔画像セットアップ</summary>
    IEnumerator setFaceImage = null;

    /// <summary>倉庫登録禁止フラグ</summary>
    bool storageLock = false;

    /// <summary>武器ベースデータ</summary>
    WeaponBaseSet baseSet = null;

    /// <summary>アクティブ設定</summary>
    public void SetActive(bool value)
    {
        // アクティブ設定する
        gameObject.SetActive(value);
    }

    /// <summary>スクロールセットアップ</summary>
    public void SetScroll(UIScrollRect scroll)
    {
        // スクロール設定する
        drag.uiScrollRect = scroll;
    }
    
    /// <summary>セットアップ</summary>
    public void Setup(WeaponBaseSet data)
    {
        // ベースデータを受け取る
        baseSet = data;

        // ユーザー武器データを取得する
        var userWeapon = CollectionScene.Data.GetUserWeapon(data.BaseId);

        // 倉庫ロックを無効化
        storageLock = false;

        // フェイス表示を無効化
        faceImage.gameObject.SetActive(false);

        // 無い場合
        if (userWeapon == null)
        {
            // マスターの武器を取得する
            var weapon = data[0];

            // アイコンを無効化
            assistantIcon.SetActive(false);
            memoryIcon.SetActive(false);
            lockIcon.SetActive(false);
            equipIcon.SetActive(false);
            storageIcon.SetActive(false);

            // マスクを無効化
            storageMask.SetActive(false);
            // For unowned weapons the equip mask is on in every mode. The first master entry,
            // data[0], supplies the rarity and the image id.
            equipMask.SetActive(true);

            // レア度を設定
            rarityIcon.sprite = IconAtlas.RarityIcon(weapon.rarity_code);
            rarityIcon.SetNativeSize();

            // 改造を無効化
            remodelIcon.enabled = false;

            // ロードのみ表示する
            loadingIcon.SetActive(true);

            // コルーチンを設定する
            setFaceImage = SetFaceImage(weapon.id);

            // 枠を設定
            flameImage.sprite = flameSprites[0];
            flameImage.SetNativeSize();
            // This early return skips the remodel, lock and storage logic, which needs a user
            // weapon. storageLock stays false here, but SwitchStorage still refuses because the
            // user weapon is null.
            return;
        }

        // 武器を取得する
        var master = userWeapon.TryGetWeapon();

        // アシスト判定、倉庫補助、ロック判定
        bool isAssist = userWeapon.id == GameData.AssistantUserWeaponId;
        // A positive user_deck_sequence counts as equipped; 0 or below means the weapon is in no
        // deck.
        bool isEquip = 0 < userWeapon.user_deck_sequence;
        // storageLock was reset to false above. These ORs set it when any one holds: assistant
        // weapon, equipped, in_dock, or lp below 1 (for example lp 0).
        storageLock |= isAssist;
        storageLock |= isEquip;
        storageLock |= userWeapon.in_dock;
        storageLock |= userWeapon.lp < 1;

        // アイコンの状態を設定
        memoryIcon.SetActive(userWeapon.heart);
        lockIcon.SetActive(userWeapon.favorite);
        assistantIcon.SetActive(isAssist);
        equipIcon.SetActive(isEquip);
        
        // レア度を設定
        rarityIcon.sprite = IconAtlas.RarityIcon(master.rarity_code);
        rarityIcon.SetNativeSize();

        // 枠を設定
        flameImage.sprite = flameSprites[1];
        flameImage.SetNativeSize();

        // ロードを表示する
        loadingIcon.SetActive(true);

        // コルーチンを設定する
        setFaceImage = SetFaceImage(master.id);

        // 改造の判定
        var remodel = master.evolve_count - 1;

        // 特定の範囲にある場合
        if (0 <= remodel && remodel < remodelSprites.Length)
        {
            // スプライトを設定する
            remodelIcon.enabled = true;
            // Example: evolve_count 1 gives index 0, the first sprite. evolve_count 0 gives -1,
            // which hides the badge.
            remodelIcon.sprite = remodelSprites[remodel];
            remodelIcon.SetNativeSize();
        }
        else
        {
            // スプライトを無効化
            remodelIcon.enabled = false;
        }

        // 倉庫判定
        var isStorage = CollectionScene.Data.InStorage(master.base_id);

        // 表示状態の場合
        if (CollectionScene.State.IsStorage)
        {
            // 制限状態
            equipMask.SetActive(storageLock);
            // In storage mode the equip mask marks weapons that can't be selected. storageIcon
            // follows the user weapon's in_depot. storageMask follows InStorage, the same list
            // that SwitchStorage toggles.
            storageIcon.SetActive(userWeapon.in_depot);
            storageMask.SetActive(isStorage);
        }
        else
        {
            // 一般状態
            equipMask.SetActive(false);
            // Outside storage mode only the storage icon is used, driven by the InStorage check.
            storageIcon.SetActive(isStorage);
            storageMask.SetActive(false);
        }
    }
    
    /// <summary>フレーム更新</summary>
    void Update()
    {
        // セットアップ判定
        if (setFaceImage != null && !setFaceImage.MoveNext())
        {
            // Dropping the finished coroutine stops further MoveNext calls. The next Setup
            // replaces it with a fresh one.
            setFaceImage = null;
        }
    }

    /// <summary>クリック処理</summary>
    void OnClick()
    {
        // シーンを判定
        if (CollectionScene.State.IsStorage)
        {
            // 状態切替
            SwitchStorage();
            return;
        }

        // 状態を開く
        OpenStatus();
    }

    /// <summary>倉庫切替</summary>
    void SwitchStorage()
    {
        // ユーザー武器を取得
        var userWeapon = CollectionScene.Data.GetUserWeapon(baseSet.BaseId);

        // データが無い場合
        if (userWeapon == null || storageLock)
        {
            // 操作不可SE出力
            SoundController.PlaySE(SE.KeyOpen);
            // Unowned or locked weapons can't be toggled. A different sound plays and the
            // selection is left unchanged.
            return;
        }

        // データを取得する
        var collection = CollectionScene.Data;
        // collection.SwitchStorage returns the new state for the base id, and that state drives
        // the mask directly.
        var weapon = userWeapon.TryGetWeapon();

        // マスク表示を更新
        storageMask.SetActive(collection.SwitchStorage(weapon.base_id));

        // SE再生
        SoundController.PlaySE(SE.TapNext);
    }

    /// <summary>ステータス表示</summary>
    void OpenStatus()
    {
        // SE再生
        SoundController.PlaySE(SE.TapNext);

        // ユーザー武器検索
        var userWeapon = CollectionScene.Data.GetUserWeapon(baseSet.BaseId);

        // ユーザー武器がある場合
        if (userWeapon != null)
        {
            // ステータスを開く
            StatusManager.Show(userWeapon, CollectionScene.UI.WeaponList.Refresh);
            // Owned weapons open the status screen with the user data; otherwise the first master
            // entry is shown. In both cases the list's Refresh is passed as the callback.
            return;
        }

        // ステータスを開く
        StatusManager.Show(baseSet[0], CollectionScene.UI.WeaponList.Refresh);
    }

    /// <summary>フェイスイメージセットアップ</summary>
    IEnumerator SetFaceImage(int weaponId)
    {
        // ロード判定
        var isLoad = false;
        // Each frame the loop reads the cached image. Once a texture is present, the loading icon
        // is hidden and the image is shown at native size. If no texture ever arrives, the loop
        // keeps running until Setup replaces the coroutine.
        var asset = CollectionScene.Asset;

        // 検索ループ
        while (true)
        {
            // 武器画像を取得する
            faceImage.texture = asset.GetWeaponImage(weaponId);

            // イメージがある場合
            if (faceImage.texture != null)
            {
                break;
            }

            // ロード判定
            if (!isLoad)
            {
                // isLoad makes sure the load request is sent only on the first miss, not on every
                // frame.
                asset.LoadWeaponImages(weaponId);
                isLoad = true;
            }

            // フレーム待機
            yield return null;
        }

        // ロードを消す
        loadingIcon.SetActive(false);

        // イメージを表示する
        faceImage.gameObject.SetActive(true);
        faceImage.SetNativeSize();
    }

}
}
