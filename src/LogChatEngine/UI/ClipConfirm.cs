/*
 * Copy dialog for a chat message. Show(text) clears any remembered message, activates the dialog
 * and its receiver, copies the text to the clipboard and displays it; the Model.Message overload
 * also keeps the message so OnReport can record its gid in ChatManager.AlertMessageGID. Closing
 * sets the animator's IsClose flag, and Update deactivates the receiver and the dialog once the
 * Hide state has played to its end.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LogChatEngine.UI
{
    public class ClipConfirm : MonoBehaviour
    {
        [SerializeField] private Animator    animator;
        [SerializeField] private GameObject  receiver;
        [SerializeField] private Text        messageText;

        private AnimatorStateInfo info;

        private Model.Message message;

        private void Update()
        {
            info = animator.GetCurrentAnimatorStateInfo(0);
            
            // A normalizedTime of 1 or more means the Hide animation has played through at least
            // once.
            if (info.IsName("Hide") && 1.0f <= info.normalizedTime)
            {
                receiver.SetActive(false);
                SetActive(false);
            }
        }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Show(string text)
        {
            // Cleared first so a text-only dialog cannot report a previously shown message; the
            // overload sets it again afterwards.
            message = null;

            receiver.SetActive(true);
            
            SetActive(true);
            
            Nordatro.ClipBoard.Copy(text);
            
            messageText.text = text;
        }

        /// <summary>
        /// Copies the message body like Show(text) and keeps the message for OnReport.
        /// </summary>
        public void Show(Model.Message message)
        {
            Show(message.body);

            this.message = message;
        }

        /// <summary>
        /// Marks the shown message for reporting; ActionAlert sends the report and shows the
        /// AlertConfirm.
        /// </summary>
        public void OnReport()
        {
            if (message != null)
                ChatManager.Instance.AlertMessageGID = message.message_gid;

            OnButton();
        }

        public void OnButton()
        {
            // Presses while the dialog is already closing are ignored.
            if (animator.GetBool("IsClose"))
                return;

            animator.SetBool("IsClose", true);
        }
    }
}
