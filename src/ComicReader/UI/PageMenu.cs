/*
 * Page menu that ActionShow turns on the first time a comic is opened. It works like EndMenu:
 * SetActive(true) clears the Animator bool close, and CloseMenu sets it. Update deactivates the
 * object once the Hide state's normalizedTime passes 1.0. OnPress closes the menu on release (down
 * false), and IsActive stays true until the hide animation ends.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ComicReader.UI
{

/// <summary>ページメニュー</summary>
public class PageMenu : MonoBehaviour
{
    //インスペクタからの設定項目
    [SerializeField] Animator animator = null;		/// <summary>動画</summary>

    /// <summary>アニメステート情報</summary>
    AnimatorStateInfo info;

    /// <summary>閉じるフラグ検索用</summary>
    int closeHash = Animator.StringToHash("close");
    
    /// <summary>アクティブ判定</summary>
    public bool IsActive { get { return gameObject.activeSelf; } }

    /// <summary>更新処理</summary>
    void Update()
    {
        // 閉じている場合
        if (animator.GetBool(closeHash))
        {
            // 情報を取得する
            info = animator.GetCurrentAnimatorStateInfo(0);

            // アニメーションが終了したら
            if (info.IsName("Hide") && 1.0f < info.normalizedTime)
            {
                // 無効化する
                SetActive(false);
            }
        }
    }

    /// <summary>アクティブ設定</summary>
    public void SetActive(bool value)
    {
        // When Update deactivates the menu it calls this with false, which skips the animator
        // reset.
        gameObject.SetActive(value);

        // アクティブな場合
        if (value && animator.isActiveAndEnabled)
        {
            // 開くアニメーションを設定
            animator.SetBool(closeHash, false);
        }
    }

    /// <summary>押下関数</summary>
    void OnPress(bool down)
    {
        // アップの場合
        if (!down)
        {
            // メニューを閉じる
            CloseMenu();
        }
    }

    /// <summary>メニューを閉じる</summary>
    public void CloseMenu()
    {
        // 閉じるアニメーションを設定
        if (animator.isActiveAndEnabled)
        {
            // Without an active animator the bool stays unset, so the menu is not hidden.
            animator.SetBool(closeHash, true);
        }
    }
}
}
