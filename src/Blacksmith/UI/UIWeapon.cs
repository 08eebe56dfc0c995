/*
 * Shows the weapon picker for a work type, using the sorted weapon list kept in
 * BlacksmithManager.Data. Setup sizes the infinite scroll to the list and shows a placeholder when
 * the list is empty. The scroll then calls OnUpdateItem for each visible index. The equip toggle
 * flips the saved sort's equip flag, saves it and rebuilds the list.
 */
using Nordatro.Sort.UI;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Blacksmith.UI
{
	public class UIWeapon : MonoBehaviour
	{
		[SerializeField]
		private InfiniteScroll scroll;
		[SerializeField]
		private Image equipImage;
		[SerializeField]
		private GameObject emptyItem;
		[SerializeField]
		private Sprite[] equipSprites;
		private WorkType type;

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void Setup(WorkType type)
		{
			this.type = type;

			var data = BlacksmithManager.Data.CreateWeaponSort(type);

			// Setup must run before OnUpdateItem, because type selects which sorted list the index
			// reads from.
			scroll.Setup(data.Length);
			emptyItem.SetActive(data.Length == 0);

			var sort = BlacksmithManager.Data.GetSort(type);
			SetEquip(sort.equip);
		}

		public void OnUpdateItem(int index, GameObject obj)
		{
			var item = obj.GetComponent<WeaponItem>();

			var userWeapon = BlacksmithManager.Data.GetSortUserWeapon(type, index);
			item.Setup(type, userWeapon);
		}

		public void SortButton()
		{
			var front = BlacksmithManager.Front;
			front.WeaponSort.Show(type);
		}

		public void EquipButton()
		{
			var sort = BlacksmithManager.Data.GetSort(type);
			sort.equip = !sort.equip;
			BlacksmithManager.Data.SaveSort(type, sort);
			Setup(type);
		}

		private void SetEquip(bool equip)
		{
			// Sprite 0 is shown when equip is off and sprite 1 when it is on, so equipSprites
			// needs at least two entries.
			equipImage.sprite = !equip ? equipSprites[0] : equipSprites[1];
			equipImage.SetNativeSize();
		}
	}
}
