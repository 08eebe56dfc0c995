/*
 * Lists the diamond packs through a reusable scroll. Setup initialises the scroll panel and then
 * sizes it to the length of DiamondShopScene.Task.Diamonds, and SetActive shows or hides the list.
 */
using UnityEngine;
using Nordatro;

namespace PurchaseEngine
{
    /// <summary>
    /// ストア画面の商品をリストで表示を制御する。
    /// </summary>
    public class UIShop : MonoBehaviour
    {
        [SerializeField]
        ReuseScroll reuseScroll;

        /// <summary>
        /// アクティブ状態を切り替えます。
        /// </summary>
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        /// <summary>
        /// ダイヤ商品の情報を表示します。
        /// </summary>
        public void Setup()
        {
            reuseScroll.InitPanel();
            reuseScroll.Setup(DiamondShopScene.Task.Diamonds.Length, 0);
        }
    }
}
