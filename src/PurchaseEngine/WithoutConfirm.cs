/*
 * Cancel screen controller that can slide itself out with a tween and can send the store close
 * event.
 */
using UnityEngine;

namespace PurchaseEngine
{
    /// <summary>
    /// キャンセル画面の制御を行います。
    /// </summary>
    public class WithoutConfirm : MonoBehaviour
    {
        LTDescr tween;

        /// <summary>
        /// アクティブ状態を切り替えます。
        /// </summary>
        /// <param name="value">true: アクティブ  false: 非アクティブ</param>
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        /// <summary>
        /// 移動を行う。
        /// </summary>
        public void MoveOut()
        {
            // Cancelling a running tween first keeps two moves from fighting over the position
            // when MoveOut is called again.
            if (tween != null) {
                LeanTween.cancel(tween.uniqueId);
            }

            tween = LeanTween.moveLocalX(gameObject, -700, 0.3f);
            tween.setOnComplete(() => {
                // Clearing the field on completion leaves a later call with nothing to cancel.
                tween = null;
            });
        }

        /// <summary>
        /// ストアを終了するイベントを飛ばす。
        /// </summary>
        public void StoreClose()
        {
            DiamondShopScene.Task.SendEvent(PurchaseSendKey.StoreClose);
        }
    }
}
