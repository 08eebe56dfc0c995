/*
 * FSM action for using an item on a weapon. Load fetches the user's weapons, filters the list to
 * the selected item's target rarity and switches to it; List refreshes that list. Confirm loads
 * the weapon's girl icon and opens the quantity dialog, and Success calls the use-item API,
 * applies the result and shows the outcome. Choices move through the blackboard: UseItemId holds
 * the item, UserWeaponId the weapon and UseQuantity the amount. Modes with a coroutine end when it
 * finishes, and List ends at once.
 */
using UnityEngine;
using System;
using System.Collections;
using Nordatro;

namespace Item.Task {
	public class ActionWeapon : ItemActionTask {
		public Type type;

		IEnumerator enumerator;

		protected override string info {
			get {
				return "Weapon" + type;
			}
		}

		protected override void OnExecute() {
			base.OnExecute();
			
			if (type == Type.Load) {
				SceneFront.TryShowLoading(true, true);
				enumerator = LoadWeapon();
			}

			if (type == Type.List) {
				ListWeapon();
			}
			
			if (type == Type.Confirm) {
				SceneFront.TryShowLoading(true, true);
				enumerator = ConfirmWeapon();
			}
			
			if (type == Type.Success) {
				SceneFront.TryShowLoading(true, true);
				enumerator = SuccessWeapon();
			}
		}
		
		protected override void OnUpdate() {
			if (enumerator != null && !enumerator.MoveNext()) {
				enumerator = null;
			}
			if (enumerator == null) {
				EndAction();
			}
		}
		
		protected override void OnStop() {
			// Each mode that opened the loading overlay in OnExecute closes it here.
			if (type == Type.Load
				|| type == Type.Confirm
				|| type == Type.Success) {
				SceneFront.TryShowLoading(false, true);
			}
		}
		
		protected override void OnBack() {
			if (type == Type.List) {
				// Backing out of the weapon list drops the chosen item.
				ItemManager.State.UseItemId = 0;
			}
		}
		
		IEnumerator LoadWeapon() {
			Model.UserWeaponList list = null;
			ApiCall.GetUserWeapons(res => {
				list = res;
			});
			
			while (list == null) {
				yield return null;
			}
			
			ItemManager.Data.SetUserWeapon(list);

			var itemId = ItemManager.State.UseItemId;
			var uItem = ItemManager.Data.FindUserItem(itemId);
			
			var sort = ItemManager.Data.WeaponSort;
			// The rank filter is reset to the single rarity that the item targets.
			sort.ranks.Clear();
			sort.ranks.Add((Nordatro.Sort.Rank)uItem.item.target_rarity);
			
			ItemManager.UI.Menu.SetPassName(uItem.item.name);

			ItemManager.UI.ItemList.SetActive(false);
			ItemManager.UI.WeaponList.SetActive(true);
			ItemManager.UI.WeaponList.Setup();
			
			// Clears the weapon and quantity so an earlier choice is not reused.
			ItemManager.State.UserWeaponId = 0;
			ItemManager.State.UseQuantity = 0;
		}
		
		void ListWeapon() {
			ItemManager.UI.WeaponList.Refresh();
		}
		
		IEnumerator ConfirmWeapon() {
			var uWeapon = ItemManager.Data.GetUserWeapon(ItemManager.State.UserWeaponId);
			var uItem = ItemManager.Data.FindUserItem(ItemManager.State.UseItemId);
			
			var loadIcon = ItemManager.Asset.LoadGirlIcon(uWeapon.weapon_id);
			while (loadIcon.MoveNext()) {
				yield return null;
			}

			ItemManager.Front.ItemConsume.Show(uWeapon, uItem, ConfirmClose);
		}
		
		void ConfirmClose(int quantity) {
			// ItemConsume sends -1 on cancel, so the weapon choice is cleared; a positive count is
			// kept for Success.
			if (0 < quantity) {
				ItemManager.State.UseQuantity = quantity;
			} else {
				ItemManager.State.UserWeaponId = 0;
			}
		}
		
		IEnumerator SuccessWeapon() {
			var uWeapon = ItemManager.Data.GetUserWeapon(ItemManager.State.UserWeaponId);
			var uItem = ItemManager.Data.FindUserItem(ItemManager.State.UseItemId);
			var quantity = ItemManager.State.UseQuantity;
			
			Model.UseItemResult result = null;
			ApiCall.UseItem(uItem.item_id, uWeapon.id, quantity, res => {
				result = res;
			});
			
			while (result == null) {
				yield return null;
			}
			
			ItemManager.Data.UpdateUserWeapon(result.user_weapon);
			// The weapon is replaced with the server's copy, while the item count is reduced
			// locally by the amount used.
			ItemManager.Data.AddItemQuantity(uItem.item_id, -quantity);

			ItemManager.Front.ItemConsume.Show(uWeapon, result.user_weapon, uItem, quantity, SuccessClose);
		}
		
		void SuccessClose() {
			ItemManager.State.UseQuantity = 0;
			ItemManager.State.UserWeaponId = 0;
		}
		
		public enum Type {
			Load,
			List,
			Confirm,
			Success,
		}
	}
}
