/*
 * Fills one reusable list row from a diamond pack picked by index from
 * DiamondShopScene.Task.Diamonds. SetDiamond sets the frame, texts, bonus and stock display and
 * decides whether the buy button is enabled. For time-limited packs it installs a countdown
 * iterator, which Update advances once per frame until the countdown finishes and turns the sale
 * off.
 */
using UnityEngine;
using UnityEngine.UI;
using Model;
using Nordatro;

namespace PurchaseEngine
{
    /// <summary>
    /// ショップアイテムデータを表示します。
    /// </summary>
    public class ShopItem : MonoBehaviour, IReuseItem
    {
        [SerializeField]
        Image flameImage;
        [SerializeField]
        Image itemIcon;
        [SerializeField]
        Text itemLabel;
        [SerializeField]
        Text priceValue;
        [SerializeField]
        Text freebeeLabel;
        [SerializeField]
        Text timeLeftCount;
        [SerializeField]
        Text restCount;
        [SerializeField]
        BuyButton buyButton;
        [SerializeField]
        GameObject saleIcon;
        [SerializeField]
        GameObject timeObject;
        [SerializeField]
        GameObject restObject;
        [SerializeField]
        Sprite[] itemFlames;
        [SerializeField]
        GameObject[] diaMasks;

        /// <summary>
        /// Countdown for the pack currently shown. It is null when the pack has no time limit or
        /// the countdown has ended.
        /// </summary>
        System.Collections.IEnumerator timeCounter;

        #region IReuseItem interface

        /// <summary> IReuseItem interface </summary>
        public void UpdateItem(int count)
        {
            var model = DiamondShopScene.Task.Diamonds[count];
            SetDiamond(model);
        }

        /// <summary>
        /// Shows one diamond pack (its frame, name, price, bonus, rest and time left) and sets its buy button.
        /// </summary>
        public void SetDiamond(DiamondPack model)
        {
            saleIcon.SetActive(model.sale);
            // Sale packs use the second frame sprite and all others the first, so itemFlames needs
            // at least two entries.
            flameImage.sprite = model.sale ? itemFlames[1] : itemFlames[0];
            flameImage.SetNativeSize();

            itemIcon.sprite = AssetLoad.ItemIcon.GetIcon("item_2003");
            itemIcon.SetNativeSize();
            itemLabel.text = model.name;

            priceValue.text = string.Format("{0:#,##0}", model.price);

            // The bonus label is shown only for a positive bonus_point; zero or a negative value
            // hides it.
            if (0 < model.bonus_point) {
                freebeeLabel.gameObject.SetActive(true);
                freebeeLabel.text = model.description;
            } else {
                freebeeLabel.gameObject.SetActive(false);
            }

            // 残り個数の表示 商品の購入限界は残数管理に一緒
            var enable = !model.limit_over;
            if (model.has_buy_limit) {
                restObject.SetActive(true);
                restCount.text = model.rest_count.ToString();
                // Stock can only turn the button off: with limit_over false and rest_count 0, the
                // pack is still disabled.
                enable &= 0 < model.rest_count;
            } else {
                restObject.SetActive(false);
            }

            buyButton.Setup(model.product_id);
            EnableSale(enable);

            // 購入期限の自動更新と表示
            // メモリー効率のために非同期処理は使わず毎フレームで処理
            if (model.has_time_limit) {
                timeObject.SetActive(true);
                timeCounter = TimeCounter(model.time_left);
                // Stepping once here writes the remaining time at once instead of waiting for the
                // next Update. Replacing the field also drops any countdown left from the pack
                // this row showed before.
                timeCounter.MoveNext();
            } else {
                timeObject.SetActive(false);
                timeCounter = null;
            }
        }

        /// <summary>
        /// 時間カウンター処理
        /// </summary>
        System.Collections.IEnumerator TimeCounter(int timeLeft)
        {
            var current = -1f;
            while (true)
            {
                // Remaining seconds are time_left minus the whole seconds of LoadDeltaTime,
                // floored at 0. For example, 3600 and 10.7 give 3590.
                var time = Mathf.Max(0, timeLeft - (int)DiamondShopScene.Task.LoadDeltaTime);
                // current starts at -1, so the first pass always writes the text. Later passes
                // rewrite it only when the whole second changes.
                if (time != current) {
                    timeLeftCount.text = System.TimeSpan.FromSeconds(time).ToStringView();
                    current = time;
                }
                if (time == 0) break;
                yield return null;
            }
            // Reached when the countdown hits 0. It disables the button and shows the masks even
            // if stock allowed the sale.
            EnableSale(false);
        }
        #endregion

        /// <summary>
        /// ボタンの状態を変更します
        /// </summary>
        public void EnableSale(bool value)
        {
            buyButton.EnableSale(value);
            foreach (var obj in diaMasks)
            {
                obj.SetActive(!value);
            }
        }

        void Update()
        {
            if (timeCounter != null) {
                if (!timeCounter.MoveNext()) timeCounter = null;
            }
        }
    }
}
