/*
 * Shows one owned item as a list row with its name, description, count and an action button, and
 * turns a tap into a use or make request. UpdateItem maps a row index to
 * ItemManager.Data.ItemSortIds and calls Setup. Setup picks the button sprite and click handler by
 * item kind: consumables use, items with materials generate, and other items hide the button.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using Model;

namespace Item.UI {

	/// <summary>
	/// アイテム一覧項目.
	/// </summary>
	public class ItemListParts : MonoBehaviour, Nordatro.IReuseItem {

		[SerializeField]
		private Image itemIcon;
		[SerializeField]
		private Text itemName;
		[SerializeField]
		private Text description;
		[SerializeField]
		private Text itemCount;

		[SerializeField]
		private Image buttonImage;
		[SerializeField]
		private Global.UI.ButtonEvent buttonEvent;
		[SerializeField]
		private Sprite itemUseSprite;
		[SerializeField]
		private Sprite itemMakeSprite;

		private int itemId;
		private bool alert;
		private Action<int> clickAction;

        /// <summary>
		/// ユーザーアイテム更新.
		/// </summary>
		/// <param name="count">データ割り当て番号</param>
		public void UpdateItem(int count) {

			// The row index must be below ItemSortIds.Length.
			var id = ItemManager.Data.ItemSortIds[count];

			Setup(
				ItemManager.Data.FindUserItem(id)
			);
		}

		/// <summary>
		/// Setup the specified uItem.
		/// </summary>
		/// <param name="uItem">U item.</param>
		public void Setup(UserItem uItem) {

			itemId = uItem.item_id;

			itemCount.text = uItem.quantity.ToString();

			itemIcon.sprite = AssetLoad.ItemIcon.GetIcon(uItem.item_id);

			itemIcon.SetNativeSize();

			var tmpRect = itemCount.rectTransform;

			float rate = tmpRect.sizeDelta.x / itemCount.preferredWidth;

			// Uses the same fitting as the grid icon but with a 0.6 base scale. A 60-wide box with
			// 80-wide text gives 0.75 × 0.6 = 0.45.
			tmpRect.localScale = Vector3.one * Mathf.Clamp01(rate) * 0.6f;

			itemName.text = uItem.item.name;

			description.text = uItem.item.description;
			
			alert = false;

			if (uItem.item.consumable) {

				// When none are owned, the button stays shown but is grayed, and SetTaboo receives
				// true.
				var limit = 0 < uItem.quantity;

				buttonEvent.SetActive(true);

				buttonEvent.SetTaboo(!limit);

				buttonEvent.SetColor(limit ? Color.white : Color.gray);

				buttonImage.sprite = itemUseSprite;

				buttonImage.SetNativeSize();

				clickAction = SetUseItem;

			} else if (0 < uItem.item.item_materials.Length) {

				buttonEvent.SetActive(true);

				buttonEvent.SetTaboo(false);

				buttonEvent.SetColor(Color.white);

				buttonImage.sprite = itemMakeSprite;

				buttonImage.SetNativeSize();

				clickAction = SetGenItem;

				// At or above max_quantity, a tap shows LimitOverErrorMessage instead of setting
				// GenItemId.
				alert = uItem.item.max_quantity <= uItem.quantity;

			} else {

				buttonEvent.SetActive(false);

				clickAction = null;
			}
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
