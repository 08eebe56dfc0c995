/*
 * Input popup for writing a mention to a message's recipient. Callers read the typed text with
 * GetInputMessage and reset it with ClearInput, because Show leaves the previous input in place.
 */
namespace ChatEngine
{
    using System;
    using UnityEngine;

    public class MentionInputPopup : PopupWrapper
    {
        [SerializeField]
        private UIInput messageInput;
        [SerializeField]
        private UILabel recipientLabel;

        public void Show(string title, Model.Message message, Action onRequest)
        {
            base.Show(title, onRequest);

            recipientLabel.text = message.recipient_name;
        }

        public string GetInputMessage()
        {
            return messageInput.value;
        }

        public void ClearInput()
        {
            messageInput.value = string.Empty;
        }
    }
}
