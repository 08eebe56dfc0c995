/*
 * FSM action for item generation. Confirm opens the generate dialog for the selected item and
 * records the chosen quantity. Submit calls the compose API, updates currencies and the inventory,
 * and then shows a result dialog. The submit coroutine is stepped once per OnUpdate, and the
 * action ends when it finishes. Confirm sets no coroutine, so it ends on its first update.
 */
using System;
using UnityEngine;
using System.Collections;
using Nordatro;

namespace Item.Task {
	public class ActionGenerate : ItemActionTask {
		public Type type;

		IEnumerator enumerator;

		protected override string info {
			get {
				return "Generate" + type;
			}
		}

		protected override void OnExecute() {
			switch (type) {
				case Type.Confirm:
					ConfirmGenerate();
					break;
			}
			
			if (type == Type.Submit) {
				SceneFront.TryShowLoading(true, true);
				enumerator = SubmitGenerate();
			}
		}

		protected override void OnUpdate() {
			// MoveNext advances the coroutine one step per frame. Once it returns false the field
			// is cleared, so the action ends in this same update.
			if (enumerator != null && !enumerator.MoveNext()) {
				enumerator = null;
			}
			if (enumerator == null) {
				EndAction();
			}
		}
		
		protected override void OnStop() {
			// 副作用防止のためタスク終了時は、常にローディングを閉じる
			if (type == Type.Submit) {
				SceneFront.TryShowLoading(false, true);
			}
		}
		
		void ConfirmGenerate() {
			var userItem = ItemManager.Data.FindUserItem(ItemManager.State.GenItemId);
			ItemManager.Front.ItemGenerate.Show(userItem, CloseConfirm);
		}
		
		void CloseConfirm(int quantity) {
			// A quantity of zero or less means the dialog was cancelled (ItemGenerate sends -1),
			// so the item selection is cleared instead.
			if (0 < quantity) {
				ItemManager.State.GenQuantity = quantity;
			} else {
				ItemManager.State.GenItemId = 0;
			}
		}
		
		IEnumerator SubmitGenerate() {
			var uItem = ItemManager.Data.FindUserItem(ItemManager.State.GenItemId);
			var quantity = ItemManager.State.GenQuantity;
			
			Model.ComposeItemResult result = null;
			ApiCall.ComposeItem(uItem.item_id, quantity, res => {
				result = res;
			});
			
			while (result == null) {
				yield return null;
			}
			
			if (string.IsNullOrEmpty(result.error_reason)) {
				Menu.UserManager.diamond = result.diamond_amount;
				Menu.UserManager.medal = result.medal_amount;
				Menu.UserManager.emerald = result.emerald_amount;
				Menu.UserManager.ruby = result.ruby_amount;

				if (result.need_reload) {
					Model.UserItemList list = null;
					ApiCall.GetUserItems(res => {
						list = res;
					});
					while (list == null) {
						yield return null;
					}
					ItemManager.Data.SetItemList(list);
				} else {
					ItemManager.Data.AddItemQuantity(uItem.item_id, quantity);
					// Without a reload, the inventory is patched locally. The generated quantity
					// is added and each material's per-unit need times that quantity is
					// subtracted; for example, 3 units needing 2 of a material remove 6.
					foreach (var m in uItem.item.item_materials) {
						ItemManager.Data.AddItemQuantity(m.material_item_id, -(m.quantity * quantity));
					}
				}
				
				ItemManager.Front.ItemConfirm.Show("アイテム生成成功!!", result.message, uItem.item_id, CloseSubmit);
			} else {
				ItemManager.Front.ItemConfirm.Show("アイテム生成失敗", result.error_message, uItem.item_id, CloseSubmit);
			}
		}
		
		void CloseSubmit() {
			ItemManager.State.GenQuantity = 0;
			ItemManager.State.GenItemId = 0;
		}
		
		public enum Type {
			Confirm,
			Submit,
		}
	}
}
