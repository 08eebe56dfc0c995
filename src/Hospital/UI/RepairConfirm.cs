/*
 * Asks whether to pay the lost-weapon repair cost and reports the answer after the panel's close
 * animation ends. Show puts Data.LostCost into both texts. The buttons only record the answer and
 * start closing, and Update delivers that answer once the Hide state finishes.
 */
using Nordatro;
using Nordatro.UI;
using Menu;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Hospital.UI
{
    public class RepairConfirm : MonoBehaviour
    {
        [SerializeField]
        Animator animator;
        [SerializeField]
        Text confirm;
        [SerializeField]
        Text count;
        /// <summary>
        /// Format string whose {0} receives the cost.
        /// </summary>
        [SerializeField, TextArea(3, 10)]
        string confirmFormat;
        //-------------------------------------
        bool yes;
        Action<bool> onSelect;
        AnimatorStateInfo info;
        int checkCost;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Show(Action<bool> action)
        {
            SetActive(true);
            onSelect = action;
            checkCost = HospitalManager.Data.LostCost;
            //------------------------
            count.text = checkCost.ToString();
            confirm.text = string.Format(confirmFormat, checkCost);
        }

        void Update()
        {
            info = animator.GetCurrentAnimatorStateInfo(0);
            // The object is deactivated first, then the callback is cleared before it runs. This
            // way it fires only once, and a Show called from inside it keeps its new callback.
            if (info.IsName("Hide") && 1f <= info.normalizedTime)
            {
                SetActive(false);
                if (onSelect != null)
                {
                    Action<bool> cache = onSelect;
                    onSelect = null;
                    cache(yes);
                }
            }
        }

        public void NoBtn()
        {
            yes = false;
            animator.SetBool("IsClose", true);
        }

        public void YesBtn()
        {
            if (0 < checkCost && UserManager.Emerald < checkCost)
            {
                SceneFront.TryShowConfirm("エメラルドが不足しています");
                return;
            }
            yes = true;
            animator.SetBool("IsClose", true);
        }
    }
}
