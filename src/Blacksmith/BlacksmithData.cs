/*
 * Keeps the blacksmith screen's working copy of the player's weapon ids, item stock and two sort
 * settings, one for reinforce and one for remodel. SetUserWeapon fills the id list and pushes the
 * weapons into DeckData, and every weapon lookup here reads DeckData back by id. CreateWeaponSort
 * builds and caches the ordered id list for a work type, and GetSortUserWeapon maps a list index
 * through that cache, so the sort must be built before any index lookup. Reinforce and remodel
 * results write back the ruby balance, item counts and changed weapon ids. Clear drops every list
 * and reloads both sorts from SortMenuData.
 */
using System.Linq;
using UnityEngine;
using Model;
using Nordatro;
using Nordatro.Sort;

namespace Blacksmith
{
	public class BlacksmithData
	{
		private int[]		 weaponIds;
		private int[]		 reinforceSortIds;
		private int[]		 remodelSortIds;
		private Model.UserItem[] userItems;

		public WeaponSort ReinforceSort { get; private set; }

		public WeaponSort RemodelSort { get; private set; }

		/// <summary>
		/// False after Clear nulls the list; the remodel tasks check it to decide whether to fetch
		/// items from the server.
		/// </summary>
		public bool UserItemLoaded
		{
			get { return !userItems.IsNullOrEmpty (); }
		}

		public void SetReinforceResult(ReinforceResult result)
		{
			Menu.UserManager.ruby = result.ruby_amount;

			DeckData.UpdateUserWeapon (result.user_weapon);
		}

		public void SetRemodelResult(EvolutionRecipe recipe, EvolutionResult result)
		{
			// 武器差し替え
			for (int i = 0; i < weaponIds.Length; i++) {
				// Any slot still holding the recipe's source weapon id takes the result's id, so
				// sorted lists built afterwards show the evolved weapon.
				if (weaponIds [i] == recipe.before_weapon_id) {
					weaponIds [i] = result.user_weapon.weapon_id;
				}
			}

			// 武器データ更新
			DeckData.UpdateUserWeapon (result.user_weapon);

			// 素材データ反映
			foreach (var item in recipe.item_quantities) {
				// A recipe entry with item id 2000 also lowers the ruby balance, and it is still
				// looked up in the item list below.
				if (item.item_id == 2000) {
					Menu.UserManager.ruby = Mathf.Max (0, Menu.UserManager.ruby - item.quantity);
				}

				var userItem = userItems.FindData (ui => ui.item_id == item.item_id);
				if (userItem != null) {
					// Clamped at zero, so holding 3 and spending 5 leaves 0 rather than -2.
					userItem.quantity = Mathf.Max (0, userItem.quantity - item.quantity);
				}
			}
		}

		public WeaponSort GetSort(WorkType type)
		{
			return (type == WorkType.Reinforce) ? ReinforceSort : RemodelSort;
		}

		public void SetSort(WorkType type, WeaponSort sort)
		{
			if (type == WorkType.Reinforce) {
				ReinforceSort = sort;
			} else {
				RemodelSort = sort;
			}
		}

		/// <summary>
		/// Unlike SetSort, this writes to SortMenuData, which Clear reads back, so the setting
		/// outlasts the screen.
		/// </summary>
		public void SaveSort(WorkType type, WeaponSort sort)
		{
			if (type == WorkType.Reinforce) {
				SortMenuData.ReinforceSort = sort;
			} else {
				SortMenuData.RemodelSort = sort;
			}
		}

		public void SetUserWeapon(UserWeaponList list)
		{
			weaponIds 		  = list.user_weapons.Select (uw => uw.weapon_id).ToArray ();

			DeckData.UpdateUserWeapon (list.user_weapons);
		}

		public Model.UserWeapon GetUserWeapon(int weaponId)
		{
			return DeckData.UserWeapon (weaponId);
		}

		public Model.UserWeapon GetSortUserWeapon(WorkType type, int index)
		{
			return (type == WorkType.Reinforce) ? GetReinforceWeapon (index) : GetRemodelWeapon (index);
		}

		public int[] CreateWeaponSort(WorkType type)
		{
			return (type == WorkType.Reinforce) ? ReinforceWeaponSort () : RemodelWeaponSort ();
		}

		public int[] ReinforceWeaponSort()
		{
			var objects = weaponIds.Select (id => DeckData.UserWeapon (id));
			var  sorted = objects.SortIds(ReinforceSort, uw => uw.weapon_id);
			// OrderBy is a stable sort, so weapons locked for reinforce move to the end while each
			// group keeps the ReinforceSort order; sorted A, B, C with B locked becomes A, C, B.
			var  locked = sorted.Select (id=> DeckData.UserWeapon (id)).OrderBy(uw => uw.IsLocked(WorkType.Reinforce) ? 1 : 0);

			// Cached so that GetReinforceWeapon can turn a list index back into a weapon.
			return reinforceSortIds = locked.Select (uw => uw.weapon_id).ToArray ();
		}

		public Model.UserWeapon GetReinforceWeapon(int index)
		{
			return DeckData.UserWeapon (reinforceSortIds.TryFindIndex(index));
		}

		public int[] RemodelWeaponSort()
		{
			var objects = weaponIds.Select (id => DeckData.UserWeapon (id));
			var  sorted = objects.SortIds(RemodelSort, uw => uw.weapon_id);
			var  locked = sorted.Select (id=> DeckData.UserWeapon (id)).OrderBy(uw => uw.IsLocked(WorkType.Remodel) ? 1 : 0);

			return remodelSortIds = locked.Select (uw => uw.weapon_id).ToArray ();
		}

		public Model.UserWeapon GetRemodelWeapon(int index)
		{
			return DeckData.UserWeapon (remodelSortIds.TryFindIndex(index));
		}

		public void SetUserItem(UserItemList list)
		{
			userItems = list.user_items;
		}

		public int ItemQuantity(int itemId)
		{
			var userItem = userItems.FindData (ui => ui.item_id == itemId);
			return userItem == null ? 0 : userItem.quantity;
		}

		public void Clear()
		{
			userItems 		 = null;
			weaponIds 		 = null;
			reinforceSortIds = null;
			remodelSortIds   = null;
			// Any sort set through SetSort but never saved is dropped here.
			ReinforceSort    = SortMenuData.ReinforceSort;
			RemodelSort      = SortMenuData.RemodelSort;
		}
	}
}
