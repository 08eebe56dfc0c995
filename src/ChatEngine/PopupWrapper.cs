/*
 * Base for chat popups. Each Show instantiates a fresh popup from popupPrefab under the chat
 * scene's popup parent, turns on the wrapper's contents and wires the popup's close callback back
 * here. Closing therefore destroys that instance and hides the contents again.
 */
namespace ChatEngine
{
    using System;
    using UnityEngine;

    public class PopupWrapper : MonoBehaviour
    {
        [SerializeField]
        protected GameObject popupPrefab;
        [SerializeField]
        protected GameObject contents;

        protected GameObject popupObject;
        protected Popup popup;

        public virtual void Show(string title, Action onRequest = null)
        {
            CreatePopup();

            contents.SetActive(true);
            popup.Show(title);
            popup.OnRequest = onRequest;
            popup.OnClose = OnClose;
        }

        /// <summary>
        /// Valid only after Show, which creates the popup this calls.
        /// </summary>
        public void Hide()
        {
            popup.Hide();
        }

        public void OnClose()
        {
            Destroy(popupObject);
            contents.SetActive(false);
        }

        protected void CreatePopup()
        {
            popupObject = Nordatro.SingletonMonoBehaviour<ChatScene>.Instance.CreatePopup(popupPrefab);
            popup = popupObject.GetComponent<Popup>();
        }
    }
}
