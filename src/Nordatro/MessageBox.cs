/*
 * Text message box whose closing is driven by the animator. Show enables the touch receiver and
 * the box and stores onClose; Close sets IsClose. Update waits until layer 0 is in the Hide state
 * with normalizedTime at least 1, then hides the receiver and box and calls onClose.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Nordatro
{
    public class MessageBox : MonoBehaviour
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

            if (info.IsName("Hide") && 1.0f <= info.normalizedTime)
            {
                receiver.SetActive(false);
                SetActive(false);

                if (onClose != null)
                {
                    // The field is nulled first, so the callback fires a single time and a Show
                    // called from within it keeps its own callback.
                    Action callback = onClose;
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
