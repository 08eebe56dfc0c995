/*
 * Confirm popup for a cheer: shows a title and a body text and keeps the action to run when the
 * player confirms.
 */
namespace ChatEngine
{
    using System;
    using UnityEngine;

    public class CheerConfirmPopup : PopupWrapper
    {
        [SerializeField]
        private UILabel textLabel;

        public void Show(string title, string text, Action onRequest)
        {
            base.Show(title, onRequest);
            textLabel.text = text;
        }
    }
}
