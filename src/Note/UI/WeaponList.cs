/*
 * Weapon selection list. Setup builds the sorted weapon ids, sizes the reusable scroll to them,
 * shows the empty marker when there are none, and gives each item the scroll view and its
 * handlers. Update polls item images each frame. The sort button opens the sort menu, and the
 * equip toggle flips the equip sort flag, saves it and rebuilds the list.
 */
using Nordatro;
using Nordatro.Sort;
using UnityEngine;
using NoteManager = Note.NoteManager;

namespace Note.UI
{
    public class WeaponList : MonoBehaviour
    {

        [SerializeField]
        private ReuseScroll reuseScroll;

        [SerializeField]
        private UnityEngine.UI.Image equipSortImage;

        [SerializeField]
        private GameObject emptyItem;

        [SerializeField]
        private Sprite[] equipSortSprites;

        private System.Collections.Generic.List<WeaponItem> items = new System.Collections.Generic.List<WeaponItem>();

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup()
        {
            var indexes = NoteManager.Data.CreateSortUserWeapons();

            SetEquipButton(NoteManager.Data.WeaponSort.equip);

            reuseScroll.InitPanel();
            reuseScroll.Setup(indexes.Length, 0);
            // With zero weapons the scroll gets no items, and emptyItem is shown instead.
            emptyItem.SetActive(indexes.Length == 0);

            items.Clear();
            foreach (var item in reuseScroll.ListItems)
            {
                var wItem = item.GetComponent<WeaponItem>();
                // The GetComponent result is used directly, so every list item needs a WeaponItem.
                wItem.SetScrollView(reuseScroll.ScrollView);
                items.Add(wItem);
            }
        }

        private void SetEquipButton(bool isEquip)
        {
            equipSortImage.sprite = !isEquip ? equipSortSprites[0] : equipSortSprites[1];
            equipSortImage.SetNativeSize();
        }

        private void Update()
        {
            int count = items.Count;
            for (int i = 0; i < count; i++)
            {
                items[i].UpdateImage();
            }
        }

        public void SortButton()
        {
            NoteManager.Front.WeaponSort.SetActive(true);
        }

        public void EquipSortButton()
        {
            var sort = NoteManager.Data.WeaponSort;
            // The changed sort settings are saved to SortMenuData, and the list is rebuilt by
            // calling Setup again through NoteManager.Front.
            sort.equip = !sort.equip;

            SortMenuData.NoteWeaponSort = sort;

            SetEquipButton(sort.equip);
            NoteManager.Front.Weapons.Setup();
        }

        public void BackButton()
        {
            // Writes 0, the value of Partner.Index.None, in place of the slot index 1 to 3 that a
            // Partner stored.
            NoteManager.State.PageWeaponIndex = 0;
        }
    }
}
