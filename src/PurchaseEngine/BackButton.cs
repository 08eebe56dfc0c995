/*
 * Back button handler that picks the transition from the scene task's current state name and then
 * plays the back sound effect.
 */
using UnityEngine;
using Nordatro;
using Sound = Nordatro.Sound;

namespace PurchaseEngine
{
    /// <summary>
    /// 戻るボタンの制御を行います。
    /// </summary>
    public class BackButton : MonoBehaviour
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
        /// 現在の状態に応じて遷移し、SEを再生します。
        /// </summary>
        public void OnBack()
        {
            // Matching is by exact state name string. Any other state sends no event, but the
            // sound effect below still plays.
            switch (DiamondShopScene.Task.Statename)
            {
                // ストア終了
                case "AgeConfirm":
                    DiamondShopScene.Task.SendEvent(PurchaseSendKey.StoreClose);
                    break;
                // 年齢選択に戻る
                case "MinorConfirm":
                    // From the minor guide the user returns to the age check rather than leaving
                    // the store, while the other three listed states close it.
                    DiamondShopScene.Task.SendEvent(PurchaseSendKey.AgeConfirm);
                    break;
                case "WithoutPermission":
                    DiamondShopScene.Task.SendEvent(PurchaseSendKey.StoreClose);
                    break;
                case "StoreSale":
                    DiamondShopScene.Task.SendEvent(PurchaseSendKey.StoreClose);
                    break;
            }
            SoundController.PlaySE(Sound.SE.TapBack);
        }
    }
}
