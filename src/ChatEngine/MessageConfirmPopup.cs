/*
 * Confirm popup shown before a message is posted: displays the message text and keeps the action
 * to run on confirm.
 */
namespace ChatEngine
{
    using System;
    using UnityEngine;

    public class MessageConfirmPopup : PopupWrapper
    {
        [SerializeField]
        private UILabel messageLabel;
        private string message;

        public void Show(string title, string _message, Action onRequest)
        {
            base.Show(title, onRequest);
            message = _message;
            messageLabel.text = message;
        }
    }
}
