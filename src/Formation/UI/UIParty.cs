/*
 * Shows the user's decks in an infinite scroll with fixed snap points. Setup sizes both to the
 * deck count and may jump to an initial deck. OnFixedScroll records the snapped index as the
 * selected deck, and OnUpdateItem fills each recycled item with its deck.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Formation.UI
{
    using Nordatro;
    using Model;

    public class UIParty : MonoBehaviour
    {
        [SerializeField]
        InfiniteScroll scroll       = null;

        [SerializeField]
        FixedScrollRect rect        = null;
        [SerializeField]
        FixedScrollPoint point      = null;
        


        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }


        public void Setup()
        {
            var count = FormationManager.Data.SortDecks.Length;

            scroll.Setup(count);
            point.Setup(count);

            // InitialDeckSequence is read once and reset to 0, so only the first Setup after it is
            // set jumps; a value of 0 or less means no jump.
            var deckSeq = FormationManager.InitialDeckSequence;
            FormationManager.InitialDeckSequence = 0;

            if(0 >= deckSeq){ return; }
            var index = FormationManager.Data.GetUserDeckIndex(deckSeq);

            // A negative index means the sequence was not found among the sorted decks, and the
            // scroll position is left as it is.
            if(index >= 0)
            {
                rect.FixedScrollPosition = index;
            }
        }

        public void Refresh()
        {
            scroll.Refresh();
        }

		public void OnFixedScroll(int index)
        {
            FormationManager.State.DeckIndex = index;
        }
        /// <summary>
        /// An item whose index has no deck, or that lacks a DeckParts component, is left unchanged.
        /// </summary>
        public void OnUpdateItem(int index, GameObject obj)
        {
			UserDeck userDeck = FormationManager.Data.GetSortUserDeck(index);
			if(null == userDeck){ return; }
			
			var parts = obj.GetComponent<DeckParts>();
			if(null == parts){ return; }

            parts.Setup(index, userDeck);
        }
    }
}
