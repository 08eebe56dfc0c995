/*
 * End-of-comic menu driven by the Animator bool close. SetActive(true) clears the bool, and
 * CloseMenu sets it. While the bool is set, Update deactivates the object once the Hide state's
 * normalizedTime passes 1.0, that is, after one full play. IsActive therefore stays true until the
 * hide animation is done, which ActionClose waits on. CloseComic clears the shared active flag.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Nordatro;
using View;

namespace ComicReader.UI
{
/// <summary>エンドメニュー</summary>
public class EndMenu : MonoBehaviour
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
        // The bool is reset only when the animator is active and enabled after the object turns
        // on.
        gameObject.SetActive(value);

        // アクティブな場合
        if (value && animator.isActiveAndEnabled)
        {
            // 開くアニメーションを設定
            animator.SetBool(closeHash, false);
        }
    }

    /// <summary>メニューを閉じる</summary>
    public void CloseMenu()
    {
        // 閉じるアニメーションを設定
        if (animator.isActiveAndEnabled)
        {
			// When the animator isn't active and enabled, close is not set, so Update won't
			// deactivate the menu.
			animator.SetBool(closeHash, true);
		}
    }

    /// <summary>コミックを閉じる</summary>
    public void CloseComic()
    {
        ComicManager.State.IsActive = false;
    }
}
}
