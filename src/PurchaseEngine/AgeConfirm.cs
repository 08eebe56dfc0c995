/*
 * Button handlers for the age check screen. Each one stores the chosen age band on
 * DiamondShopScene.Task and then sends the event for the next screen, so the band is already
 * stored when the event goes out.
 */
using UnityEngine;
using Model;

namespace PurchaseEngine
{
    /// <summary>
    ///  年齢確認画面の制御を行います。
    /// </summary>
    public class AgeConfirm : MonoBehaviour
    {
        /// <summary>
        /// アクティブ状態を切り替えます。
        /// </summary>
        /// <param name="value">true: アクティブ  false: 非アクティブ</param>
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        /// <summary>
        /// 未成年（16歳未満）のユーザーに対して未成年ガイド画面を表示する。
        /// </summary>
        public void OnUnder16()
        {
            DiamondShopScene.Task.Generation = ApiCall.Generation.Under16;
            // Both under-age bands lead to the same minor guide event, and only the stored
            // Generation tells them apart.
            DiamondShopScene.Task.SendEvent(PurchaseSendKey.MinorConfirm);
        }

        /// <summary>
        /// 未成年（20歳未満）のユーザーに対して未成年ガイド画面を表示する。
        /// </summary>
        public void OnUnder20()
        {
            DiamondShopScene.Task.Generation = ApiCall.Generation.Under20;
            DiamondShopScene.Task.SendEvent(PurchaseSendKey.MinorConfirm);
        }

        /// <summary>
        /// 成人のユーザーに対してストアロード画面を表示する。
        /// </summary>
        public void OnAdult()
        {
            // 押されたボタンの年齢帯を保存。
            DiamondShopScene.Task.Generation = ApiCall.Generation.Adult;
            // Adults skip the minor guide and go straight to store loading, with Generation set to
            // Adult as the record of the choice.
            DiamondShopScene.Task.SendEvent(PurchaseSendKey.StoreLoad);
        }
    }
}
