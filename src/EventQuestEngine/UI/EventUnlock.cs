/*
 * Shows the medal unlock confirmation for an area. Setup fills in the banner, the price, the
 * player's medal stock and a message giving the unlock length, and disables submit when stock is
 * below price. Submit and Cancel either call the onClose callback passed to the three-argument
 * Setup or send UnlockSubmit and UnlockCancel to the scene state. Closing sets the animator's
 * IsClose flag, and Update hides the object once the Close state has played through.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Nordatro;
using Global.UI;
using Model;
using EventQuestEngine.Task;

namespace EventQuestEngine.UI
{
    public class EventUnlock : MonoBehaviour
    {
        [SerializeField]
        Animator animator        = default;
        [SerializeField]
        ButtonEvent submitButton = default;
        [SerializeField]
        RawImage banner          = default;
        [SerializeField]
        Image submitImage        = default;
        [SerializeField]
        Text message             = default;
        [SerializeField]
        Text medalCount          = default;
        [SerializeField]
        Text stockCount          = default;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        /// <summary>
        /// Set by the war room, which has no event quest state: Submit and Cancel then report to
        /// it (true: submit) instead of sending the state events.
        /// </summary>
        private Action<bool> onClose;

        public void Setup(Area area, Texture2D texture, Action<bool> onClose)
        {
            // The two-argument Setup clears onClose, so it must run before the callback is stored;
            // in the other order the callback would be lost.
            Setup(area, texture);
            this.onClose = onClose;
        }

        public void Setup(Area area, Texture2D texture)
        {
            onClose = null;
            int medal = area.medal_price;
            int stock = Menu.UserManager.medal;

            banner.texture = texture;
            banner.SetNativeSize();

            medalCount.text = medal.ToString();
            stockCount.text = stock.ToString();

            string durationStr = string.Empty;
            // Days fold into hours. For example, 1500 minutes is 1 day and 1 hour, giving 25時間 and
            // no minute part. A zero duration leaves the string empty.
            var duration = TimeSpan.FromMinutes(area.duration_min);
            int totalHours = duration.Days * 24 + duration.Hours;
            if(0 < totalHours) durationStr += totalHours + "時間";
            if(0 < duration.Minutes) durationStr += duration.Minutes + "分";

            string messageFormat = "イベント「{0}」を\n{1}解放できます。";
            message.text = string.Format(messageFormat, area.name, durationStr);

            // With fewer medals than the price, the submit button is blocked and greyed; equal
            // stock is enough.
            if(stock < medal)
            {
                submitButton.SetTaboo(true);
                submitImage.color = Color.gray;
            }
            else
            {
                submitButton.SetTaboo(false);
                submitImage.color = Color.white;
            }
        }

        public void Close()
        {
            animator.SetBool("IsClose", true);
        }

        public void Submit()
        {
            // Submit does not start the close animation itself, unlike Cancel.
            if (onClose != null) { onClose(true); return; }
            EventQuestScene.State.SendEvent(StateEventKey.UnlockSubmit);
        }

        public void Cancel()
        {
            Close();
            if (onClose != null) { onClose(false); return; }
            EventQuestScene.State.SendEvent(StateEventKey.UnlockCancel);
        }

        private void Update()
        {
            if(animator.GetBool("IsClose"))
            {
                var info = animator.GetCurrentAnimatorStateInfo(0);
                // normalizedTime reaching 1 means the Close clip on layer 0 has played through
                // once.
                if(info.IsName("Close") && 1f <= info.normalizedTime)
                {
                    SetActive(false);
                }
            }
        }
    }
}
