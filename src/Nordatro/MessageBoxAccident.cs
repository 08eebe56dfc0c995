/*
 * Message box with the same show-and-close cycle as the other boxes. Show sets the text, turns on
 * the box and its touch receiver, and keeps onClose. Close asks the animator to play out through
 * IsClose. Update, seeing Hide finished on layer 0, turns both off and invokes onClose.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Nordatro
{
    public class MessageBoxAccident : MonoBehaviour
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
                    // The callback is taken and cleared before it is invoked, so it never runs
                    // twice and a new Show inside it is not overwritten.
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
