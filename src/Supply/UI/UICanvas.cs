/*
 * Root of the supply UI, exposing the menu and the deck list.
 */
using UnityEngine;
using Nordatro;
using Model;

namespace Supply.UI
{
    public class UICanvas : MonoBehaviour
    {
        [SerializeField]
        private GameObject uiCamera;

        [SerializeField]
        private UIMenu menu;
        public UIMenu Menu { get { return menu; } }

        [SerializeField]
        private DeckList deckList;
        public DeckList Deck { get { return deckList; } }

        /// <summary>
        /// Toggles the UI camera together with the canvas so neither stays active alone.
        /// </summary>
        public void SetActive(bool value)
        {
            uiCamera.SetActive(value);
            gameObject.SetActive(value);
        }
    }
}
