/*
 * Confirmation box. Show displays the text with its touch receiver and remembers onClose, and
 * Close sets the animator's IsClose bool. Update polls layer 0 until the Hide state has fully
 * played before deactivating both and calling onClose.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Nordatro
{
    public class MessageBoxConfirm : MonoBehaviour
    {
        [SerializeField]
        private Animator animator;

        [SerializeField]
        private TouchReceiver receiver;

        [SerializeField]
        private Text message;

        private Action onClose;

        private AnimatorStateInfo info;

        private void Update()
        {
            info = animator.GetCurrentAnimatorStateInfo(0);

            // normalizedTime counts whole passes through the state, so 1.0 means Hide has played
            // through once.
            if (info.IsName("Hide") && 1.0f <= info.normalizedTime)
            {
                receiver.SetActive(false);
                SetActive(false);

                if (onClose != null)
                {
                    // Cleared before the call so the callback fires only once.
                    var callback = onClose;
                    onClose = null;
                    callback();
                }
            }
        }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Show(string text, Action onClose)
        {
            receiver.SetActive(true);
            SetActive(true);

            this.onClose = onClose;
            message.text = text;
        }

        public void Close()
        {
            animator.SetBool("IsClose", true);
        }
    }
}
