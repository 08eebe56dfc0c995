/*
 * Base popup object that shows a title and holds close and request callbacks.
 */
namespace ChatEngine
{
    using System;
    using UnityEngine;

    public class Popup : MonoBehaviour
    {
        [SerializeField]
        private GameObject container;

        [SerializeField]
        private UILabel titleLabel;

        public Action OnClose { get; set; }
        public Action OnRequest { get; set; }

        public void Show(string title)
        {
            gameObject.SetActive(true);
            titleLabel.text = title;
        }

        public void Hide()
        {
            gameObject.SetActive(false);
            // Hide deactivates the popup and then calls OnClose, so OnClose must be set before
            // Hide; PopupWrapper sets it in Show.
            OnClose();
        }
    }
}
