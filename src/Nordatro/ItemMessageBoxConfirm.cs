/*
 * Item confirmation box. Show turns on the touch receiver and the box, stores the close callback,
 * and fills the message, header and item icon. Close only sets the animator's IsClose bool. Update
 * then polls layer 0 each frame, and once the Hide state has played to its end it turns the
 * receiver and box off and runs the callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Nordatro
{
    public class ItemMessageBoxConfirm : MonoBehaviour
    {
        [SerializeField]
        private Animator animator;

        [SerializeField]
        private TouchReceiver receiver;

        [SerializeField]
        private Text message;

        [SerializeField]
        private Image itemIcon;

        [SerializeField]
        private Text headerText;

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
                    // Cleared before the call so the callback runs once, and a Show made from
                    // inside it keeps its new callback.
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

        public void Show(string text, int itemId, string _headerText, Action onClose)
        {
            receiver.SetActive(true);
            SetActive(true);

            this.onClose = onClose;
            message.text = text;
            headerText.text = _headerText;
            itemIcon.sprite = AssetLoad.ItemIcon.GetIcon(itemId);
            itemIcon.SetNativeSize();
        }

        public void Close()
        {
            animator.SetBool("IsClose", true);
        }
    }
}
