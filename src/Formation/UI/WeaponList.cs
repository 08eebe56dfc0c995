/*
 * Fills an infinite scroll with the sorted weapon list and shows the equip filter toggle. When
 * remove is set, one extra cell is added and every item index shifts down by one, so the first
 * cell asks for index -1.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Formation.UI
{
    using Nordatro;
    using Nordatro.Sort;
    using Note.UI;

    public class WeaponList : MonoBehaviour
    {
        [SerializeField]
        InfiniteScroll scroll       = null;
        [SerializeField]
        Image             equipImage    = null;
        [SerializeField]
        GameObject        emptyItem     = null;
        [SerializeField]
        Sprite[]          equipSprites  = null;


        /// <summary>
        /// Kept so the parameterless Setup can rebuild in the last mode, as EquipButton and
        /// WeaponSort do.
        /// </summary>
        bool isRemove               = false;


        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup()
        {
            Setup(isRemove);
        }
        public void Setup(bool remove)
        {
            isRemove                    = remove;


            int count = FormationManager.Data.SortWeaponIds.Length;
            // With remove, 5 weapons give 6 cells, so emptyItem shows only when there are no
            // weapons and no extra cell.
            if(remove){ ++count; };

            scroll.Setup(count);
            emptyItem.SetActive(count == 0);

            SetEquip(FormationManager.Data.WeaponSort.equip);
        }

		public void OnUpdateItem(int index, GameObject obj)
        {
            // Cell 0 asks for index -1 and cell 1 for the first sorted weapon; WeaponItem gets
            // whatever GetSortUserWeapon returns for -1.
            if(isRemove){ --index; }

            var userWeapon  = FormationManager.Data.GetSortUserWeapon(index);
			var parts       = obj.GetComponent<WeaponItem>();

            parts.Setup(userWeapon);
		}

        public void SortButton()
        {
            FormationManager.Front.WeaponSort.SetActive(true);
        }


		/// <summary>
		/// Flips the equip filter, saves the sort in SortMenuData, re-sorts the weapons, then
		/// rebuilds the list in the current remove mode.
		/// </summary>
		public void EquipButton()
        {
            Nordatro.Sort.WeaponSort sort = FormationManager.Data.WeaponSort;
			sort.equip = !sort.equip;
			SortMenuData.FormationWeaponSort = sort;


			FormationManager.Data.UpdateSortUserWeapon();
            Setup();
		}

		/// <summary>
		/// equipSprites needs at least two entries: index 1 when equip is on, index 0 when it is
		/// off.
		/// </summary>
		void SetEquip(bool equip)
        {
			equipImage.sprite = equip ? equipSprites[1] : equipSprites[0];
			equipImage.SetNativeSize();
		}
    }
}
