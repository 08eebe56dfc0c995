/*
 * Dialog for composing an item from materials. Show works out the largest count the player can
 * make, capped by the room left for the item and by each material's owned stock, and starts the
 * counter at one. Refresh rebuilds the message and the material rows and sets which buttons are
 * usable. OnClose reports the counter, or -1 on cancel, once.
 */
using UnityEngine;
using UnityEngine.UI;
using System; 
using System.Collections.Generic;
using Nordatro;

namespace Item.UI {
	public class ItemGenerate : MonoBehaviour {
		[SerializeField] Animator animator;
		[SerializeField] Image itemIcon;
		[SerializeField] Text messageText;
		[SerializeField] Text countText;
		[SerializeField] Text limitText;
		[SerializeField] RectTransform itemFlame;
		[SerializeField] List<ItemQuantity> items;
		[SerializeField, Space(10)] Global.UI.ButtonEvent minusButton;
		[SerializeField] Global.UI.ButtonEvent plusButton;
		[SerializeField] Global.UI.ButtonEvent submitButton;
		[SerializeField] Material grayscale;

		Model.UserItem uItem;
		Action<int> onSubmit;
		int counter;
		int maximum;
		
		void Update() {
			var info = animator.GetCurrentAnimatorStateInfo(0);
			if (info.IsName("Hide")
				&& 1f <= info.normalizedTime) {
				SetActive(false);
			}
		}
		
		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}

		public void Show(Model.UserItem userItem, Action<int> close) {
			SetActive(true);
			
			uItem = userItem;
			onSubmit = close;
			
			itemIcon.sprite = AssetLoad.ItemIcon.GetIcon(uItem.item_id);
			
			// For example, max_quantity 99 with 95 owned leaves 4, and a material needing 3 per
			// unit with 7 owned lowers that to 2. A material the user does not own at all forces
			// the result to 0.
			maximum = uItem.item.max_quantity - uItem.quantity;
			foreach (var m in uItem.item.item_materials) {
				var u = ItemManager.Data.FindUserItem(m.material_item_id);
				if (u == null) {
					maximum = 0;
					break;
				}
				maximum = Mathf.Min(maximum, u.quantity / m.quantity);
			}
			
			counter = 1;
			Refresh();
		}
		
		void Refresh() {
			var message = string.Format("「{0}」×{1}個を\n", uItem.item.name, counter);
			countText.text = counter.ToString();
			
			// リセット
			foreach (var i in items) {
				i.SetActive(false);
			}
			
			// 書き出し
			var materials = uItem.item.item_materials;
			for (var i = 0; i < materials.Length; i++) {
				ItemQuantity iQuantity;
				if (i < items.Count) {
					iQuantity = items[i];
				} else {
					// Rows beyond the pool are cloned from the first row and parented under the
					// frame, so the pool grows to the material count and is reused later. The
					// serialized list needs at least one row to clone.
					iQuantity = Instantiate(items[0]);
					items.Add(iQuantity);
					var tf = iQuantity.transform;
					tf.SetParent(itemFlame);
					tf.localPosition = Vector3.zero;
					tf.localScale = Vector3.one;
				}
				
				var itemId = materials[i].material_item_id;
				var item = MasterData.GetItem(itemId);
				var materialUserItem = ItemManager.Data.FindUserItem(itemId);
				
				var max = (materialUserItem == null) ? 0 : materialUserItem.quantity;
				var quantity = materials[i].quantity * counter;
				
				iQuantity.SetActive(true);
				iQuantity.Setup(itemId, quantity, max);
				
				message += string.Format("「{0}」×{1}個\n", item.name, quantity);
			}
			
			message += "から生成しますか？";
			messageText.text = message;
			
			// The limit notice appears once this count would fill the item up to its cap.
			limitText.gameObject.SetActive(
				uItem.item.max_quantity <= uItem.quantity + counter);
			
			var taboo = counter == 1; 
			minusButton.SetTaboo(taboo);
			minusButton.SetMaterial(taboo ? grayscale : null);
			
			taboo = maximum <= counter;
			plusButton.SetTaboo(taboo);
			plusButton.SetMaterial(taboo ? grayscale : null);
			
			// Submit stays allowed when the counter equals maximum. With maximum 0, AddCount keeps
			// the counter at 1, so submit is blocked.
			taboo = maximum < counter;
			submitButton.SetTaboo(taboo);
			submitButton.SetMaterial(taboo ? grayscale : null);
		}
		
		void AddCount(int value) {
			var max = Mathf.Max(1, maximum);
			counter = Mathf.Clamp(counter + value, 1, max);
		}

		public void OnPlus() {
			AddCount(1);
			Refresh();
		}
		
		public void OnMinus() {
			AddCount(-1);
			Refresh();
		}
		
		public void OnClose(bool value) {
			if (onSubmit != null) {
				onSubmit(value ? counter : -1);
				onSubmit = null;
			}
			
			animator.SetBool("IsClose", true);
		}
	}
}
