/*
 * Shows one owned item as a grid cell and turns a tap into a use or make request. Setup fills the
 * cell from a user item and picks a click handler by item kind: consumables get SetUseItem, items
 * with materials get SetGenItem, and other items get none. OnButton passes the stored item id to
 * that handler. The handler either writes the id into ItemManager.State or shows the limit
 * message.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

namespace Item.UI {

    /// <summary>
	/// 道具グリッド項目アイコン.
	/// </summary>
	public class ItemGridIcon : MonoBehaviour {

		[SerializeField]
		private Image itemBox;

		[SerializeField]
		private Image itemIcon;

		[SerializeField]
		private Text itemCount;
		
        [SerializeField]
        private Global.UI.ButtonEvent button;

		private int itemId;
		private bool alert;
		private Action<int> clickAction;

        /// <summary>
		/// Sets the active.
		/// </summary>
		/// <param name="value">If set to <c>true</c> value.</param>
		public void SetActive(bool value) {

			gameObject.SetActive(value);
		}

		/// <summary>
		/// Setup the specified uItem.
		/// </summary>
		/// <param name="uItem">U item.</param>
		public void Setup(Model.UserItem uItem) {

			itemId = uItem.item_id;

			itemCount.text = uItem.quantity.ToString();

			itemIcon.sprite = AssetLoad.ItemIcon.GetIcon(uItem.item_id);

			itemIcon.SetNativeSize();

			var tmpRect = itemCount.rectTransform;

			// Fits the count text to its box. A 60-wide box with 80-wide text gives a rate of 0.75
			// and a scale of 0.75 × 0.75 = 0.5625. Text that fits clamps to 1 and stays at 0.75.
			float rate = tmpRect.sizeDelta.x / itemCount.preferredWidth;

			tmpRect.localScale = Vector3.one * Mathf.Clamp01(rate) * 0.75f;

			// Reset on each call because ItemGridParts sets up the same icon again for other
			// items.
			alert = false;

			if (uItem.item.consumable) {

				var limit = 0 < uItem.quantity;

				button.SetTaboo(!limit);

				SetColor(limit ? Color.white : Color.gray);

				clickAction = SetUseItem;

			} else if (0 < uItem.item.item_materials.Length) {

				button.SetTaboo(false);

				SetColor(Color.white);

				clickAction = SetGenItem;

				// A made item at or above max_quantity raises alert, so SetGenItem shows
				// LimitOverErrorMessage instead of setting GenItemId.
				alert = uItem.item.max_quantity <= uItem.quantity;

			} else {

				button.SetTaboo(true);

				SetColor(Color.gray);

				clickAction = null;
			}
		}

        private void SetColor(Color color) {

            itemBox.color = color;
            itemIcon.color = color;
            itemCount.color = color;
        }

		private void SetUseItem(int id) {

			if (!alert) {
				ItemManager.State.UseItemId = id;
			}
		}

		private void SetGenItem(int id) {

			if (!alert) {
				ItemManager.State.GenItemId = id;
			
			} else {

				ItemManager.Front.ItemConfirm.Show(
					ItemManager.Data.LimitOverErrorMessage
				);
			}
		}

		/// <summary>
		/// ボタンイベント.
		/// </summary>
		public void OnButton() {

			if (null != clickAction) {

				clickAction(itemId);
			}
		}
	}
}
