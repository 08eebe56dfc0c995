/*
 * Drives a recycling scroll list of weapons, plus a button that toggles the shared sort between
 * HpRate and LpRate. The list's length and order come from HospitalManager.Data.SortUserWeaponIds.
 * Setup must run first: it initialises the scroll panel and caches the WeaponItem component of
 * each pooled row. Update then asks every cached row to refresh its image each frame. Refresh
 * rebuilds the scroll only when the id count has changed, and ChangeSort flips the sort in the
 * shared data before redrawing the rows.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Nordatro;

namespace Hospital.UI
{
    public class WeaponList : MonoBehaviour
    {
        [SerializeField]
        private ReuseScroll reuseScroll;
        [SerializeField]
        private Image sortButton = null;
        [SerializeField]
        private Sprite[] sortSprites = null;

        /// <summary>
        /// Pooled rows gathered in Setup; until Setup runs the list is empty, so Update touches
        /// nothing.
        /// </summary>
        private List<WeaponItem> items = new List<WeaponItem>();


        public bool IsActive
        {
            get { return gameObject.activeSelf; }
        }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup()
        {
            // The button icon is taken from the sort already stored in the shared data, so it
            // matches the current order on entry.
            SetSortButton(HospitalManager.Data.Sort);

            int count = HospitalManager.Data.SortUserWeaponIds.Length;
            reuseScroll.InitPanel();
            reuseScroll.Setup(count, 0);

            // Cleared before refilling so a repeated Setup does not keep rows from the previous
            // panel.
            items.Clear();
            foreach (RectTransform rt in reuseScroll.ListItems)
            {
                WeaponItem item = rt.GetComponent<WeaponItem>();
                item.SetScrollView(reuseScroll.ScrollView);
                items.Add(item);
            }
        }

        public void Refresh()
        {
            int count = HospitalManager.Data.SortUserWeaponIds.Length;

            // A changed count needs Reset to resize the list; with an equal count Refresh only
            // rebinds the visible rows, for example after the order changed.
            if (count != reuseScroll.ListCount)
                reuseScroll.Reset(count);
            else
                reuseScroll.Refresh();
        }

        private void Update()
        {
            int count = items.Count;
            for (int i = 0; i < count; ++i)
            {
                items[i].UpdateImage(true);
            }
        }

        private void SetSortButton(WeaponSort sort)
        {
            // Only HpRate (sprite 0) and LpRate (sprite 1) have an icon; any other sort leaves
            // this null, which hides the button below.
            Sprite sortSprite = null;
            switch (sort)
            {
                case WeaponSort.HpRate:
                    sortSprite = sortSprites[0];
                    break;
                case WeaponSort.LpRate:
                    sortSprite = sortSprites[1];
                    break;
            }

            sortButton.gameObject.SetActive(sortSprite != null);
            if (sortSprite != null)
            {
                sortButton.sprite = sortSprite;
                sortButton.SetNativeSize();
            }
        }

        public void ChangeSort()
        {
            // Any sort other than HpRate, including one that hides the button, switches to HpRate.
            if (HospitalManager.Data.Sort == WeaponSort.HpRate)
                HospitalManager.Data.ChangeSort(WeaponSort.LpRate);
            else
                HospitalManager.Data.ChangeSort(WeaponSort.HpRate);

            SetSortButton(HospitalManager.Data.Sort);
            // The id count is unchanged by a re-sort, so a Refresh is enough here rather than a
            // Reset.
            reuseScroll.Refresh();
        }
    }
}
