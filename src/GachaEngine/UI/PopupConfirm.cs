/*
 * Message popup with a backdrop filter that closes through its animator. Show sets the text and
 * callback and activates both objects; OnClose sets the IsHide flag, and Update, once the Hide
 * state has played through, deactivates the popup and runs the callback.
 */
namespace GachaEngine.UI
{
    using System;
    using UnityEngine;
    using UI = UnityEngine.UI;

    public class PopupConfirm : MonoBehaviour
    {
        [SerializeField] private GameObject tiledFilter;
        [SerializeField] private Animator animator;
        [SerializeField] private UI.Text message;

        System.Action onClose;

        private void Update()
        {
            var info = animator.GetCurrentAnimatorStateInfo(0);
            if (info.IsName("Hide") && 1.0f <= info.normalizedTime)
            {
                SetActive(false);
                // Cleared after the call so the callback runs once per Show.
                if (onClose != null) { onClose(); onClose = null;}
            }
        }

        public void SetActive(bool value)
        {
            tiledFilter.SetActive(value);
            gameObject.SetActive(value);
        }

        public void Show(string text, Action close = null)
        {
            message.text = text;
            onClose = close;
            SetActive(true);
        }

        public void OnClose()
        {
            // Sets the flag only when it is not set yet, so repeated presses change nothing.
            if (!animator.GetBool("IsHide")) { animator.SetBool("IsHide", true); }
        }
    }
}
