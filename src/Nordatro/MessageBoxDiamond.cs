/*
 * Result box with two layouts: ShowSuccess shows the success panel with before and after counts,
 * and ShowCancel shows the failure panel with a single count. Both turn on the box and touch
 * receiver and keep onConfirm. Confirm sets IsClose, and Update runs onConfirm once the Hide
 * animation on layer 0 has finished and the box is off.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Nordatro
{
    public class MessageBoxDiamond : MonoBehaviour
    {
        [SerializeField]
        private GameObject success;

        [SerializeField]
        private GameObject failure;

        [SerializeField]
        [Space(5)]
        private Animator animator;

        [SerializeField]
        private TouchReceiver receiver;

        [SerializeField]
        private Text message;

        [SerializeField]
        private Text beforeCount;

        [SerializeField]
        private Text afterCount;

        [SerializeField]
        private Text itemCount;

        private Action onConfirm;

        private AnimatorStateInfo info;

        private void Update()
        {
            info = animator.GetCurrentAnimatorStateInfo(0);

            if (info.IsName("Hide") && 1.0f <= info.normalizedTime)
            {
                receiver.SetActive(false);
                SetActive(false);

                if (onConfirm != null)
                {
                    Action callback = onConfirm;
                    onConfirm = null;
                    callback();
                }
            }
        }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        /// <summary>
        /// itemCount is not written here, so it keeps whatever an earlier ShowCancel put there.
        /// </summary>
        public void ShowSuccess(string text, int before, int after, Action onConfirm)
        {
            receiver.SetActive(true);
            SetActive(true);

            success.SetActive(true);
            failure.SetActive(false);

            this.onConfirm = onConfirm;
            message.text = text;
            beforeCount.text = before.ToString();
            afterCount.text = after.ToString();
        }

        /// <summary>
        /// Only itemCount is filled; beforeCount and afterCount keep their old text under the
        /// hidden success panel.
        /// </summary>
        public void ShowCancel(string text, int count, Action onConfirm)
        {
            receiver.SetActive(true);
            SetActive(true);

            success.SetActive(false);
            failure.SetActive(true);

            this.onConfirm = onConfirm;
            message.text = text;
            itemCount.text = count.ToString();
        }

        /// <summary>
        /// This only starts the close; onConfirm runs later from Update.
        /// </summary>
        public void Confirm()
        {
            animator.SetBool("IsClose", true);
        }
    }
}
