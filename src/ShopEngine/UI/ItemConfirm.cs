/*
 * A quantity-picker popup for buying or trading one shop item. Show fills the texts and icons from
 * the ShopItem and calls SetCount(1). OnPlus and OnMinus step the count through SetCount. SetCount
 * recomputes the allowed maximum from holdings, stock and the possession limit, then clamps the
 * count, enables or greys the buttons, and writes the cost and before/after totals. OnButton
 * records the choice and starts the close animation. Once "Hide" finishes, Update hides the popup
 * and reports (submit, count) to onClose once. onClose must be set before the popup closes, or the
 * result is lost.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace ShopEngine.UI
{
    public class ItemConfirm : MonoBehaviour
    {
        [SerializeField]
        private GameObject receiver = null;
        [SerializeField]
        private Transform  flame    = null;
        [SerializeField]
        private Animator   animator = null;
        [SerializeField]
        private Text   titleText    = null;
        [SerializeField]
        private Text   tradeText    = null;
        [SerializeField]
        private Text   maxText      = null;

        [SerializeField]
        private Text   tradeCount     = null;
        [SerializeField]
        private Text   tradeCost      = null;
        [SerializeField]
        private Text   tradeLimit     = null;
        [SerializeField]
        private RawImage weaponIcon   = null;
        [SerializeField]
        private Image    shopItemIcon = null;
        [SerializeField]
        private Image[] tradeItemIcons = null;

        [SerializeField]
        private GameObject[] possessionDesign = null;
        [SerializeField]
        private GameObject[] afterArrow = null;
        [SerializeField]
        private Text[] beforeCount = null;
        [SerializeField]
        private Text[] afterCount  = null;

        [Space(10)]

        [SerializeField]
        private Material grayscale   = null;
		[SerializeField]
		private Global.UI.ButtonEvent minusButton;
		[SerializeField]
		private Global.UI.ButtonEvent plusButton;
		[SerializeField]
		private Global.UI.ButtonEvent submitButton;
        [SerializeField]
        private Image submitImage = null;

        private Tween  shake;

        private AnimatorStateInfo info;

        private ShopItem shopItem;
        private int  count;
        private bool submit;

        /// MonoBehaviour /////////////////////////////////////////////////////

        private void Update()
        {
            info = animator.GetCurrentAnimatorStateInfo(0);
            if (info.IsName("Hide") && 1.0f <= info.normalizedTime)
            {
                receiver.SetActive(false);
                SetActive(false);

                OnClose();
            }
        }

        /// ItemConfirm public method /////////////////////////////////////////

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Show(string title, ShopItem item)
        {
            receiver.SetActive(true);
            SetActive(true);

            shopItem   = item;
            count      = 1;
            titleText.text = title;

            string template, valueTemp;
            // In both templates, {0} is the item name, {1} the trade item name and {2} the
            // quantity per unit.
            if (item.IsPurchase)
            {
                template  = "「{0}」を\n{1}×{2}個で\n購入しますか？";
                valueTemp = "最大<color=orange>{0}</color>個まで購入可能";
                tradeLimit.text = "これ以上購入出来ません";
            }
            else
            {
                template  = "「{0}」を\n{1}×{2}個と\n交換しますか？";
                valueTemp = "最大<color=orange>{0}</color>個まで交換可能";
                tradeLimit.text = "これ以上交換出来ません";
            }

            // A non-empty PopupMessage replaces the composed trade text entirely.
            if (string.IsNullOrEmpty(item.PopupMessage))
            {
                tradeText.text = string.Format(
                    template,
                    shopItem.ItemName,
                    shopItem.TradeItemName,
                    shopItem.TradeQuantity
                );
            }
            else
            {
                tradeText.text = item.PopupMessage;
            }

            // A negative StockQuantity means there is no stock limit. The limit text is then
            // hidden, and SetCount ignores it as well.
            maxText.gameObject.SetActive(0 <= item.StockQuantity);
            maxText.text   = string.Format(
                valueTemp,
                item.StockQuantity
            );

            // 武器表示切替
            if (0 < item.WeaponId)
            {
                shopItemIcon.gameObject.SetActive(false);
                weaponIcon.gameObject.SetActive(true);
                weaponIcon.texture = ShopManager.Asset.GetWeaponImage(item.WeaponId);
            }
            else
            {
                weaponIcon.gameObject.SetActive(false);
                shopItemIcon.gameObject.SetActive(true);
                shopItemIcon.sprite = ShopManager.Asset.ItemIcon(item.IconName);
            }

            foreach (Image icon in tradeItemIcons)
            {
                // Every trade icon shows the same trade item.
                icon.sprite = AssetLoad.ItemIcon.GetIcon(item.TradeItemId);
                icon.SetNativeSize();
            }

            submitImage.sprite = ShopManager.Asset.ConfirmButton(item.Button);

            SetCount(1);
        }

        public void OnPlus()
        {
            SetCount(count + 1);
        }

        public void OnMinus()
        {
            SetCount(count - 1);
        }

        public void OnTaboo()
        {
            // Kill(true) completes the running shake first, so a new shake starts from the frame's
            // resting position.
            if (shake != null)
                shake.Kill(true);

            // The shake uses duration 0.2 s, strength 8, vibrato 30 and randomness 90, without
            // snapping and with fade-out.
            shake = flame
                   .DOShakePosition(
                       0.2f, 8, 30, 90, false, true
                   );
            shake.OnComplete(() =>
            {
                shake = null;
            });
        }

        public void OnButton(bool value)
        {
            submit = value;

            // The choice is saved now but reported only when the Hide animation ends.
            animator.SetBool("IsClose", true);
        }


        private void SetCount(int value)
        {
            // 持っている個数
            int posses   = ShopManager.Data.ItemQuantity(shopItem.TradeItemId);
            // 変更禁止マーク
            bool isTaboo =  false;
            // Max取り引き可能件数
            int max      = posses / shopItem.TradeQuantity;
            // 購入回数制限がある場合
            if (0 <= shopItem.StockQuantity)
                max = Mathf.Min(max, shopItem.StockQuantity);

            // 所持アイテム件数制限
            if (0 <= shopItem.PosessionRestCount)
            {
                // isTaboo records that the possession limit, not holdings or stock, is what caps
                // the maximum. With 50 held, 10 per unit, a stock of 3 and a rest count of 2, the
                // maximum goes from 5 to 3 to 2, and isTaboo is true.
                isTaboo |= shopItem.PosessionRestCount < max;
                max      = Mathf.Min(max, shopItem.PosessionRestCount);
            }

            // コストアニメーション判定
            bool isFlag = 100000 > posses;

            // When nothing can be traded, all three buttons are disabled and greyed, and the count
            // is forced to 1. The after-total still subtracts one unit's cost, so holding 5 at 10
            // per unit shows -5.
            if (max == 0)
            {
                count = 1;

                // 掛け合わせが出来ない
                isFlag = true;

                minusButton.SetTaboo(true);
                minusButton.SetMaterial(grayscale);
                plusButton.SetTaboo(true);
                plusButton.SetMaterial(grayscale);
                submitButton.SetTaboo(true);
                submitButton.SetMaterial(grayscale);

                foreach (GameObject arrow in afterArrow)
                    arrow.SetActive(false);
            }
            else
            {
                // With a requested 4 and a maximum of 3, the count becomes 3 and plus is disabled.
                // A requested 0 becomes 1 and minus is disabled.
                count = Mathf.Clamp(value, 1, max);
                if (count == 1)
                {
                    minusButton.SetTaboo(true);
                    minusButton.SetMaterial(grayscale);
                }
                else
                {
                    minusButton.SetTaboo(false);
                    minusButton.SetMaterial(null);
                }

                if (count == max)
                {
                    plusButton.SetTaboo(true);
                    plusButton.SetMaterial(grayscale);
                }
                else
                {
                    plusButton.SetTaboo(false);
                    plusButton.SetMaterial(null);
                }

                submitButton.SetTaboo(false);
                submitButton.SetMaterial(null);

                foreach (GameObject arrow in afterArrow)
                    arrow.SetActive(true);
            }

            // The limit message appears only when the possession limit caps the count and either
            // the count is at that maximum or the rest count is 0. Continuing the example, a count
            // of 2 shows it and a count of 1 hides it.
            isTaboo = (isTaboo && max == count) || (isTaboo && shopItem.PosessionRestCount == 0);

            // 禁止テキスト
            tradeLimit.gameObject.SetActive(isTaboo);

            // 不足/所持アニメーション
            possessionDesign[0].SetActive(isFlag);
            possessionDesign[1].SetActive(!isFlag);

            // 必要数計算
            int cost = shopItem.TradeQuantity * count;

            // 取り引き情報反映
            tradeCount.text = count.ToString();
            tradeCost.text  = cost.ToString();

            foreach (Text labe in beforeCount)
                labe.text = posses.ToString();

            foreach (Text labe in afterCount)
                labe.text = (posses - cost).ToString();
        }

        private void OnClose()
        {
            if (onClose != null)
            {
                // onClose is cleared after the call, so each close reports once. Update may keep
                // reaching this on later frames, but nothing more is reported until onClose is set
                // again.
                onClose(submit, count);
                onClose = null;
            }
        }

        /// ItemConirm public property ////////////////////////////////////////

        public Action<bool, int> onClose { private get; set; }

    }

}
