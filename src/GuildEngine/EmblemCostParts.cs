/*
 * A cost button on the emblem detail screen that either adds a fixed platinum cost to the pending
 * amount or sets that amount to all of the user's platinum. Setup fixes the cost and the mode.
 * CostCheck compares the cost with the detail screen's TmpPlatinum to enable the button or grey it
 * out. OnPress plays a short scale tween, and its completion writes the new Cost, refreshes the
 * detail screen and turns its taps back on.
 */
using DG.Tweening;
using Global.UI;
using UnityEngine;
using UnityEngine.UI;

namespace GuildEngine
{
    public class EmblemCostParts : MonoBehaviour
    {
        /// <summary>
        /// A cost above this value marks an "all platinum" button rather than a fixed step.
        /// </summary>
        private const int maxCost = 100000;
        
        [SerializeField]
        private Image costTextImage;
        
        [SerializeField]
        private AnimationCurve curve;
        
        [SerializeField]
        private ButtonEvent button;
        
        [SerializeField]
        private Image buttonImage;
        
        [SerializeField, Space(5)]
        private Sprite buttonEnable;
        
        [SerializeField]
        private Sprite buttonDisable;

        private int _cost;
        private bool tapEnable;
        private bool isAll;
        private bool isMax;
        /// <summary>
        /// enoughCost and isMax are set only in CostCheck, so they hold whatever the last call
        /// computed.
        /// </summary>
        private bool enoughCost;

        public bool TapEnable
        {
            get
            {
                return tapEnable;
            }
            set
            {
                tapEnable = value;
            }
        }
        
        public bool IsAll
        {
        	get
        	{
        		return isAll;
        	}
        }

        public void Setup(int cost, Sprite costImage)
        {
        	//100000コインを超えている=全て使用する、と判定
        	isAll = cost > maxCost;
            tapEnable = true;
            _cost = cost;
            
            costTextImage.sprite = costImage;
            costTextImage.SetNativeSize();
            
            CostCheck();
        }
        
        public void OnPress(bool pressed)
        {
            // A fixed-cost button fires only on a press while taps are allowed and platinum is
            // enough. An "all" button fires whenever remaining platinum is not zero, because the
            // second clause ignores pressed. For example, with isAll true and isMax false, a
            // release also enters.
            if ((pressed && tapEnable && enoughCost) || (isAll && !isMax))
            {
            	// Taps on the detail screen stay off until the tween's onComplete turns them back
            	// on.
            	Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.EmblemDetailUI.TapEnables(false);
                Vector3 to = Vector3.one * 1f;
                float step = 0.15f;
                LTDescr act = LeanTween.scale(gameObject, to, step);
                act.animationCurve = curve;
                act.onComplete = () =>
                {
                    // For example, a Cost of 200 and a _cost of 100 give 300. An "all" button
                    // replaces Cost with Menu.UserManager.platinum whatever it was before.
                    Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.EmblemDetailUI.Cost = (isAll ? Menu.UserManager.platinum : Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.EmblemDetailUI.Cost + _cost);
                    Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.EmblemDetailUI.UpdateCost();
                    Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.EmblemDetailUI.CostCheck();
            		Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.EmblemDetailUI.TapEnables(true);
                };
            }
        }

        public void CostCheck()
        {
            enoughCost = Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.EmblemDetailUI.TmpPlatinum >= _cost;
            isMax = Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.EmblemDetailUI.TmpPlatinum == 0;

            // Example: with TmpPlatinum 50, a fixed button costing 100 is taboo and an "all"
            // button stays enabled. With TmpPlatinum 0, every button is taboo.
            bool isTaboo = (!enoughCost && !isAll) || isMax;
            button.SetTaboo(isTaboo);
            buttonImage.sprite = (!isTaboo) ? buttonEnable : buttonDisable;
            costTextImage.color = (!isTaboo) ? Color.white : Color.gray;
        }
    }
}
