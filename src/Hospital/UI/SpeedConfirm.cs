/*
 * Asks whether to spend emeralds to finish a dock's repair at once, showing the price and the
 * remaining time. Show stores the dock and its cost. Update closes the panel as a no if the repair
 * ends on its own while the panel is open, and delivers the answer through the callback once the
 * Hide state finishes. YesBtn refuses to close while the player holds fewer emeralds than the
 * price.
 */
using Nordatro;
using Nordatro.UI;
using Menu;
using Model;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Hospital.UI
{
    public class SpeedConfirm : MonoBehaviour
    {
        [SerializeField]
        Animator animator;
        [SerializeField]
        Text message;
        [SerializeField]
        Text itemCount;
        [SerializeField]
        Text timeLeft;
        [SerializeField, TextArea(3, 10)]
        string messageFormat;
        //-------------------------------------
        Dock _dock;
        AnimatorStateInfo info;
        bool yes;
        Action<bool> onSelect;
        int checkCost;
 
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Show(Dock dock, Action<bool> action)
        {
            SetActive(true);
            _dock = dock;
            onSelect = action;
            checkCost = dock.speed_repair_emerald_cost;
            //------------------------
            message.text = string.Format(messageFormat, checkCost);
            itemCount.text = checkCost.ToString();
            int timeleft = HospitalManager.Data.GetAdvancedTime(dock);
            timeLeft.text = new TimeSpan(0, 0, timeleft).ToStringView();
        }

        void Update()
        {
            // Until closing starts, the remaining time is checked every frame. Once it reaches 0
            // there is nothing left to speed up, so the panel closes as a no.
            if (!animator.GetBool("IsClose"))
            {
                if (0 < HospitalManager.Data.GetAdvancedTime(_dock))
                {   //終了していないならば
                    return;
                }
                NoBtn();    //閉じる
            }
            //---------------------------------
            info = animator.GetCurrentAnimatorStateInfo(0);
            //---------------------------------
            if (info.IsName("Hide") && 1f <= info.normalizedTime)
            {   //退場完了
                // The callback is taken and cleared before it runs, so it fires only once, and it
                // runs before the object is hidden.
                if (onSelect != null)
                {
                    Action<bool> cache = onSelect;
                    onSelect = null;
                    cache(yes);
                }
                SetActive(false);    //非表示にする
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
