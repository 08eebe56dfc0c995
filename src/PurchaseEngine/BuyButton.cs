using UnityEngine;
using Model;
using Nordatro;
using Sound = Nordatro.Sound;

namespace PurchaseEngine
{
    /// <summary>
    /// 商品の購入を実行するボタンを制御します。
    /// </summary>
    public class BuyButton : MonoBehaviour
    {
        /// <summary> 商品ID </summary>
        string productId;

        /// <summary> 購入を促す状態 </summary>
        bool isSale;

        /// <summary>
        /// 商品データを初期表示します。
        /// </summary>
        /// <param name="productId">商品ID</param>
        public void Setup(string productId)
        {
            this.productId = productId;
        }

        /// <summary>
        /// ボタンの状態を示すイベントに対応するように変更を行います。
        /// </summary>
        /// <param name="value"></param>
        public void EnableSale(bool value)
        {
            isSale = value;
        }

        /// <summary>
        /// 購入ボタンを押した際にストアの購入画面を開きます。
        /// </summary>
        void OnClick()
        {
            Debug.LogFormat("購入: {0}({1})", productId, isSale);

            // Presses are ignored while the item is not for sale (sold out, over limit or
            // expired).
            if (isSale)
            {
                // Loading is shown here and purchase handling goes through the scene task.
                SceneManager.SetLoading(true);
                SoundController.PlaySE(Sound.SE.TapNext);
                DiamondShopScene.Task.SetProductId(productId);
            }
        }
    }
}
