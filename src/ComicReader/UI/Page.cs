/*
 * One page slot in the infinite scroll. Setup is called whenever the slot is reused for page num.
 * It releases the previous page's reference in ComicAsset, queues the new page, and resets the
 * image to hidden. Update then polls GetPage each frame until the texture arrives and fades it in.
 * OnDisable releases the reference so that the asset's sweep can free the texture.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Nordatro;

namespace ComicReader.UI
{

/// <summary>ページ</summary>
public class Page : MonoBehaviour
{
    //インスペクタからの設定項目
    [SerializeField] RawImage image = null;		// イメージ
    [SerializeField] GameObject loading = null;	// ロード用

    /// <summary>インデクス</summary>
    int index = -1;

    /// <summary>フェードトゥイーン</summary>
    Tween fade = null;
    
    /// <summary>セットアップ</summary>
    public void Setup(int num)
    {
        // フェードを停止
        StopFade();

        // ロードを表示する
        loading.SetActive(true);

        // イメージを無効化
        image.enabled = false;
        // Alpha 0 lets the later fade start from transparent.
        image.color = new Color(1, 1, 1, 0);

        // 指定されたインデクスではない場合
        if (index != num)
        {
            // 以前のインデクスが設定されている場合
            if (0 <= index)
            {
                // アセットのページを破棄
                ComicManager.Asset.UnloadPage(index);
            }

            // ロード開始
            ComicManager.Asset.LoadPageQueue(num);
            // Calling Setup again with the same index keeps the existing reference, so counts
            // don't stack. An index of -1 means no page is held.
            index = num;
        }

        // 表示チェック
        SetImage(false);
    }
    
    /// <summary>更新処理</summary>
    void Update()
    {
        // 表示チェック
        SetImage(true);
    }

    /// <summary>表示チェック</summary>
    void SetImage(bool tween)
    {
        // 指定されたインデクスの場合
        if (0 <= index && !image.enabled)
        {
            // 指定されたインデクスの場合
            var texture = ComicManager.Asset.GetPage(index);
            // This runs only while the image is disabled, so polling stops once a texture is
            // shown, until Setup hides the image again.
            image.texture = texture;

            // テクスチャが設定されたていたら
            if (texture != null)
            {
                // ロード完了
                image.enabled = true;
                image.SetNativeSize();
                loading.SetActive(false);

                // フェード再生
                if (tween)
                {
                    // From Setup an already cached texture is shown at full alpha at once; from
                    // Update it fades in over 0.2 seconds.
                    fade = image.DOFade(1.0f, 0.2f);
                }
                else
                {
                    image.color = new Color(1, 1, 1, 1);
                }
            }
        }
    }

    /// <summary>フェード停止</summary>
    void StopFade()
    {
        if (fade != null && fade.IsPlaying())
        {
            fade.Kill();
        }

        fade = null;
    }

    /// <summary>解除</summary>
    void OnDisable()
    {
        // インデクスが設定されている場合
        image.enabled = false;
        image.texture = null;
        if (0 <= index)
        {
            ComicManager.Asset.UnloadPage(index);
            // Resetting to -1 makes the next Setup queue its page again, even for the same index,
            // because this reference has been released.
            index = -1;
        }

        // フェードをキル
        StopFade();
    }
}
}
