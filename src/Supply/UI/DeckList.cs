/*
 * Scrolling list of deck pages. The page index is stored in GameData, so Setup restores it, and
 * every page change refreshes the menu's buttons and cost.
 */
using UnityEngine;
using Nordatro;

namespace Supply.UI
{
    public class DeckList : MonoBehaviour
    {
        [SerializeField]
        private InfiniteScroll infiniteScroll;
        [SerializeField]
        private FixedScrollRect fixedScrollRect;

        public int CurrentIndex
        {
            get { return GameData.SupplyDeckIndex; }
            set { GameData.SupplyDeckIndex = value; }
        }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup(int count)
        {
            infiniteScroll.Setup(count);
            fixedScrollRect.FixedScrollPosition = CurrentIndex;
        }

        public void Refresh()
        {
            infiniteScroll.Refresh();
        }

        public void OnUpdateDeckItem(int num, GameObject obj)
        {
            var decks = SupplyManager.Data.UserDecks;
            // Indexes past the last deck yield null, which DeckParts shows as the out-of-deck
            // page.
            var deck = (num >= decks.Length) ? null : decks[num];
            var parts = obj.GetComponent<DeckParts>();
            parts.Setup(deck);
        }
    
        public void OnScrollChange(int num)
        {
            CurrentIndex = num;
            // The check button depends on the current page, so the menu is refreshed on every page
            // change.
            SupplyManager.UI.Menu.Refresh();
        }
    }
}
