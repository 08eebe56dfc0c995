using UnityEngine;
using UnityEngine.UI;

using Nordatro;
using Nordatro.Sort;

namespace Item.UI {
	/// <summary>
    /// 武器一覧.
    /// </summary>
	public class WeaponList : MonoBehaviour {
		
		[SerializeField]
		private ReuseScroll reuseScroll;

		[SerializeField]
		private GameObject emptyItem;

		[SerializeField]
		private Image equipSortImage;
		[SerializeField]
		private Sprite[] equipSortSprites;

		/// <summary>
		/// Sets the active.
		/// </summary>
		/// <param name="value">If set to <c>true</c> value.</param>
		public void SetActive(bool value) {

			gameObject.SetActive(value);
		}

		/// <summary>
		/// Setup this instance.
		/// </summary>
		public void Setup() {

			//ソート条件設定
			var ids = ItemManager.Data.CreateSortUserWeapons();

			SetEquipButton(
				ItemManager.Data.WeaponSort.equip
            );
            
			//リスト作成
            reuseScroll.InitPanel();
			reuseScroll.Setup(ids.Length, 0);

			// The empty-list placeholder shows only when no weapons remain after sorting.
			emptyItem.SetActive(ids.Length == 0);
		}

		/// <summary>
		/// 再描画.
		/// </summary>
		public void Refresh() {
			
			var ids = ItemManager.Data.CreateSortUserWeapons();

			if (reuseScroll.ListCount != ids.Length) {

				reuseScroll.Reset(ids.Length);

			} else {
                
				reuseScroll.Refresh();
			}
		}

		/// <summary>
		/// 装備付け替えの切替.
		/// </summary>
		/// <param name="isEquip">If set to <c>true</c> is equip.</param>
		private void SetEquipButton(bool isEquip) {

			equipSortImage.sprite = isEquip ?
			                        equipSortSprites[1] : equipSortSprites[0];

			equipSortImage.SetNativeSize();
		}

		/// <summary>
		/// 並び替えがタップされた時.
		/// </summary>
		public void OnSort() {

			ItemManager.Front.WeaponSort.SetActive(true);
		}

		/// <summary>
		/// 装備付け替え表示切替.
		/// </summary>
		public void OnEquip() {

			var sort = ItemManager.Data.WeaponSort;

			// Flips the stored preference and keeps the sort object in step with it, so both agree
			// before the rebuild.
			sort.equip = !GameData.ItemPartySortOrder;

			GameData.ItemPartySortOrder = sort.equip;

			SetEquipButton(sort.equip);

			Setup();
		}
	}
}
