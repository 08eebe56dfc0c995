/*
 * Confirm popup shown before a mention is sent: displays the entered text and the message's
 * recipient_name and keeps the action to run on confirm.
 */
namespace ChatEngine
{
    using System;
    using UnityEngine;

    public class MentionConfirmPopup : PopupWrapper
    {
        [SerializeField]
        private UILabel messageLabel;
        [SerializeField]
        private UILabel recipientLabel;

        public void Show(string title, string messageText, Model.Message message, Action onRequest)
        {
            base.Show(title, onRequest);

            messageLabel.text = messageText;
            recipientLabel.text = message.recipient_name;
        }
    }
}
