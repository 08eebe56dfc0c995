/*
 * Sets up one gacha group's single and multi draw buttons from a GachaGroupData and forwards taps
 * to DrawGacha. Setup must run first, because it stores the data that OnSingleAction and
 * OnMultiAction read. Setup shows either the ruby or the diamond price labels and hides a lot
 * whose gacha is null. It also grays out, and calls SetTaboo(true) on, any lot whose price is
 * above the group's Point. ShutOut grays both lots without reading the data; a later Setup call
 * sets them again from Point.
 */
using UnityEngine;
using UnityEngine.UI;
using Global.UI;
using Model;

namespace GachaEngine.UI
{
    public class LotButton : MonoBehaviour
    {
        [SerializeField]
        GameObject singleLot;
        [SerializeField]
        GameObject multiLot;

        [Space(10)]
        [SerializeField]
        Text rubySinglePrice;
        [SerializeField]
        Text rubyMultiPrice;
        [SerializeField]
        Text diamondSinglePrice;
        [SerializeField]
        Text diamondMultiPrice;

        [Space(10)]
        [SerializeField]
        Image singleButton;
        [SerializeField]
        Text singleDiscount;
        [SerializeField]
        Image multiButton;
        [SerializeField]
        Text multiCount;
        [SerializeField]
        Text multiDiscount;

        [Space(10)]
        [SerializeField]
        ButtonEvent singleEvent;
        [SerializeField]
        ButtonEvent multiEvent;

        /// <summary>
        /// Set only by Setup; both action handlers dereference it, so a tap before Setup has run
        /// has no data to use.
        /// </summary>
        GachaGroupData gachaGroupData;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup(GachaGroupData data)
        {
            gachaGroupData = data;

            // IsFree picks the label set for both lots at once: true shows the ruby price labels
            // and hides the diamond ones, false does the reverse.
            bool isFree = data.IsFree;
            rubySinglePrice.gameObject.SetActive(isFree);
            rubyMultiPrice.gameObject.SetActive(isFree);
            diamondSinglePrice.gameObject.SetActive(!isFree);
            diamondMultiPrice.gameObject.SetActive(!isFree);

            if (data.SingleGacha != null)
            {
                singleLot.SetActive(true);

                // Hidden first so that a discount left over from an earlier Setup goes away; it is
                // shown again only in the diamond branch when Discount is positive.
                singleDiscount.gameObject.SetActive(false);
                // The lot is affordable when Price <= Point. With Price 300 and Point 300 the
                // button stays white; with Point 299 it turns gray and SetTaboo(true) is called.
                if (data.SingleGacha.Price <= data.Point)
                {
                    singleEvent.SetTaboo(false);
                    singleButton.color = Color.white;
                }
                else
                {
                    singleEvent.SetTaboo(true);
                    singleButton.color = Color.gray;
                }

                // The ruby branch never shows a discount label, even when Discount is set.
                if (isFree)
                {
                    rubySinglePrice.text = data.SingleGacha.Price.ToString();
                }
                else
                {
                    diamondSinglePrice.text = data.SingleGacha.Price.ToString();
                    if (0 < data.SingleGacha.Discount)
                    {
                        singleDiscount.gameObject.SetActive(true);
                        singleDiscount.text = data.SingleGacha.Discount.ToString();
                    }
                }
            }
            else
            {
                singleLot.SetActive(false);
            }

            if (data.MultiGacha != null)
            {
                multiLot.SetActive(true);

                // The count label is filled before the color check because the gray branch tints
                // this text as well.
                multiCount.text = data.MultiGacha.DrawCount.ToString();
                multiDiscount.gameObject.SetActive(false);
                if (data.MultiGacha.Price <= data.Point)
                {
                    multiEvent.SetTaboo(false);
                    multiCount.color = Color.white;
                    multiButton.color = Color.white;
                }
                else
                {
                    multiEvent.SetTaboo(true);
                    multiCount.color = Color.gray;
                    multiButton.color = Color.gray;
                }

                if (isFree)
                {
                    rubyMultiPrice.text = data.MultiGacha.Price.ToString();
                }
                else
                {
                    diamondMultiPrice.text = data.MultiGacha.Price.ToString();
                    if (0 < data.MultiGacha.Discount)
                    {
                        multiDiscount.gameObject.SetActive(true);
                        multiDiscount.text = data.MultiGacha.Discount.ToString();
                    }
                }
            }
            else
            {
                multiLot.SetActive(false);
            }
        }

        /// <summary>
        /// Grays both lots and calls SetTaboo(true) on them, whatever Point is and whether or not a
        /// lot is shown. multiCount is tinted too, as in Setup's unaffordable branch.
        /// </summary>
        public void ShutOut()
        {
            singleEvent.SetTaboo(true);
            singleButton.color = Color.gray;

            multiEvent.SetTaboo(true);
            multiCount.color = Color.gray;
            multiButton.color = Color.gray;
        }

        //---------------------------------------------------------------------
        // Action.
        //---------------------------------------------------------------------

        /// <summary>
        /// 単発ボタン.
        /// </summary>
        public void OnSingleAction()
        {
            Debug.Log("OnSingleAction : " + gachaGroupData.Name);
            DrawGacha.Instance.SelectGacha(gachaGroupData, GachaDrawType.Single);
        }

        /// <summary>
        /// 10連ボタン.
        /// </summary>
        public void OnMultiAction()
        {
            Debug.Log("OnMultiAction ; " + gachaGroupData.Name);
            DrawGacha.Instance.SelectGacha(gachaGroupData, GachaDrawType.Multi);
            // Only the multi button also selects a plan, Sequential, after selecting the group.
            DrawGacha.Instance.SelectPlan(GachaPlanType.Sequential);
        }

    }
}
