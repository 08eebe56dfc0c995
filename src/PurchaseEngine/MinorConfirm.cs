using UnityEngine;

namespace PurchaseEngine
{
    /// <summary>
    ///  未成年ガイド画面の制御を行います。
    /// </summary>
    public class MinorConfirm : MonoBehaviour
    {
        /// <summary>
        /// tween is declared but never assigned in this class.
        /// </summary>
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
        /// 課金を実行しないでキャンセル画面に遷移させます。
        /// </summary>
        public void WithoutPermissionEvent()
        {
            // Leaves the shop flow without buying, for users who lack guardian consent.
            DiamondShopScene.Task.SendEvent(PurchaseSendKey.WithoutPermission);
        }

        /// <summary>
        /// ストアロード画面に遷移させます。
        /// </summary>
        public void StoreLoadEvent()
        {
            DiamondShopScene.Task.SendEvent(PurchaseSendKey.StoreLoad);
        }
    }
}
