/*
 * Yes/no box. Show stores an Action<bool>, and the buttons record the choice in yes and start the
 * close animation through IsClose. Update passes that choice to the callback once the Hide state
 * on layer 0 has finished and the box is off.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Nordatro
{
    public class MessageBoxSelect : MonoBehaviour
    {
        [SerializeField]
        private Animator animator;

        [SerializeField]
        private TouchReceiver receiver;

        [SerializeField]
        private Text message;

        /// <summary>
        /// Heading shown over the message; hidden when none is given.
        /// </summary>
        [SerializeField]
        private Text title;

        /// <summary>
        /// Choice passed to onSelect; Show does not reset it, so it holds the last pressed value
        /// until a button sets it again.
        /// </summary>
        private bool yes;
        private Action<bool> onSelect;

        private AnimatorStateInfo info;

        private void Update()
        {
            info = animator.GetCurrentAnimatorStateInfo(0);

            if (info.IsName("Hide") && 1.0f <= info.normalizedTime)
            {
                receiver.SetActive(false);
                SetActive(false);

                if (onSelect != null)
                {
                    var callback = onSelect;
                    onSelect = null;
                    callback(yes);
                }
            }
        }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Show(string text, string title, Action<bool> onSelect)
        {
            // The two-argument Show hides the title, so it must run first for the title to end up
            // visible.
            Show(text, onSelect);
            this.title.gameObject.SetActive(true);
            this.title.text = title;
        }

        public void Show(string text, Action<bool> onSelect)
        {
            // The null check lets a box with no title assigned still use this overload.
            if (this.title != null)
            {
                this.title.gameObject.SetActive(false);
            }
            receiver.SetActive(true);
            SetActive(true);

            this.onSelect = onSelect;
            message.text = text;
        }

        public void NoBtn()
        {
            yes = false;
            animator.SetBool("IsClose", true);
        }

        public void YesBtn()
        {
            yes = true;
            animator.SetBool("IsClose", true);
        }
    }
}
