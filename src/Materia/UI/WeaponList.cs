/*
 * Weapon list screen. Setup builds the sorted weapon id array, initialises the ReuseScroll and
 * shows emotyItem when there are no weapons. It also gathers the row components so Update can
 * retry their face images every frame. The equip toggle flips GameData.MateriaWeaponEquip, copies
 * it into the current WeaponSort and rebuilds. The sort button opens the WeaponSort panel, which
 * calls Setup again on a new choice.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Nordatro;
using Materia.Task;

namespace Materia.UI {
	public class WeaponList : MonoBehaviour {
		[SerializeField] ReuseScroll reuseScroll;
		[SerializeField] Image equipSortImage;
		[SerializeField] GameObject emotyItem;
		/// <summary>
		/// Index 0 is shown when the equip flag is off and index 1 when it is on.
		/// </summary>
		[SerializeField] Sprite[] equipSortSprites;

		List<WeaponItem> items = new List<WeaponItem>();
		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}
		public void Setup() {
			int[] sort = MateriaManager.Data.CreateSortUserWeapons();

			SetEquipButton(MateriaManager.Data.WeaponSort.equip);

			reuseScroll.InitPanel();
			reuseScroll.Setup(sort.Length);
			emotyItem.SetActive(sort.Length == 0);

			// Cleared first, so rows gathered by an earlier Setup are not polled twice.
			items.Clear();
			foreach (RectTransform rect in reuseScroll.ListItems) {
				WeaponItem item = rect.GetComponent<WeaponItem>();
				item.SetScrollView(reuseScroll.ScrollView);
				items.Add(item);
			}
		}

		public void Refresh() {
			reuseScroll.Refresh();
		}

		void SetEquipButton(bool isEquip) {
			equipSortImage.sprite = isEquip ? equipSortSprites[1] : equipSortSprites[0];
			equipSortImage.SetNativeSize(); 
		}
		void Update() {
			int count = items.Count;
			for (int i = 0; i < count; i++) {
				items[i].UpdateImage();
			}
		}

		public void SortButton() {
			MateriaManager.Front.WeaponSort.SetActive(true);
		}
		public void EquipSortButton() {
			Nordatro.Sort.WeaponSort sort = MateriaManager.Data.WeaponSort;
			// The new value is derived from the stored GameData flag and written back to both it
			// and the sort, keeping the two equal.
			sort.equip = !GameData.MateriaWeaponEquip;
			GameData.MateriaWeaponEquip = sort.equip;
			SetEquipButton(sort.equip);
			Setup();
		}
	}
}
