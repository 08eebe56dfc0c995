/*
 * Holds the deck equipment parts and the reusable memo list scroll. Setup and Restructure size the
 * scroll to the sorted pattern ids, plus one add entry while the pattern maximum isn't reached,
 * and then collect the MemoParts of its items. Update polls those items and the equipment parts
 * every frame so their images appear once loaded.
 */
using Nordatro;
using UnityEngine;

namespace Note.UI
{
    public class Page : MonoBehaviour
    {

        [SerializeField]
        private DeckParts deckEquip;

        [SerializeField]
        private ReuseScroll reuseScroll;

        public DeckParts DeckEquip
        {
            get
            {
                return deckEquip;
            }
        }

        private System.Collections.Generic.List<MemoParts> memoList = new System.Collections.Generic.List<MemoParts>();

        public void Setup()
        {
            // 装備パーツのセットアップ
            int sequence = NoteManager.State.DeckSequence;
            var target = NoteManager.Data.GetUserDeck(sequence);
            deckEquip.Setup(target);

            // リユーススクロールのセットアップ
            int sortIndexCount = NoteManager.Data.SortPatternIds.Length;
            // Example: 4 patterns below the maximum give 5 items, the last of which shows the add
            // entry; at the maximum there are 4.
            if (!NoteManager.Data.MaximumDeckPattern)
            {
                sortIndexCount++;
            }
            // Setup starts the panel fresh, while Restructure only resets the item count on the
            // existing scroll.
            reuseScroll.InitPanel();
            reuseScroll.Setup(sortIndexCount, 0);

            // 何かできるようにリストを作る
            memoList.Clear();
            // Items without MemoParts are skipped. The list is rebuilt each time because the
            // scroll's items can change.
            foreach (var item in reuseScroll.ListItems)
            {
                var memo = item.GetComponent<MemoParts>();
                if (memo != null)
                {
                    memoList.Add(memo);
                }
            }
        }

        public void Restructure()
        {
            // リユーススクロールのセットアップ
            int sortIndexCount = NoteManager.Data.SortPatternIds.Length;
            if (!NoteManager.Data.MaximumDeckPattern)
            {
                sortIndexCount++;
            }
            reuseScroll.Reset(sortIndexCount);

            // 何かできるようにリストを作る
            memoList.Clear();
            foreach (var item in reuseScroll.ListItems)
            {
                var memo = item.GetComponent<MemoParts>();
                if (memo != null)
                {
                    memoList.Add(memo);
                }
            }
        }

        public void Refresh()
        {
            // 装備パーツのセットアップ
            int sequence = NoteManager.State.DeckSequence;
            var target = NoteManager.Data.GetUserDeck(sequence);
            deckEquip.Setup(target);

            // Refresh keeps the item count and only redraws the scroll and the equipment.
            reuseScroll.Refresh();
        }

        private void Update()
        {
            int count = memoList.Count;
            for (int i = 0; i < count; i++)
            {
                memoList[i].UpdatePartnerImage();
            }
            deckEquip.UpdatePartnerImage();
        }
    }
}
