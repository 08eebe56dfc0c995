/*
 * Builds and refreshes a scrollable grid of weapon cards, with one GirlParts card per weapon
 * base_id. MakeList walks the master weapon table, creates a card the first time a base_id
 * appears, files every variant of that weapon into it, then sorts the grid by sort_order.
 * RefreshList pushes the current user weapons into the existing cards, and ClearList destroys
 * them. The weaponParts map is what stops repeated MakeList calls from creating duplicate cards.
 */
using UnityEngine;
using System.Collections.Generic;
using Model;

namespace ShopEngine.UI
{
	public class GirlGrid : MonoBehaviour
	{
		[SerializeField]
		private Prefab partsPrefab;
		[SerializeField]
		private UIDraggableCamera draggable;
		[SerializeField]
		private UIGrid grid;

		private Dictionary<int, GirlParts> weaponParts = 
			new Dictionary<int, GirlParts>();

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		public void MakeList()
		{
			var parent = grid.transform;
			foreach(var pair in Nordatro.MasterData.Weapons)
			{
				GirlParts buf;
				if (weaponParts.TryGetValue(pair.Value.base_id, out buf))
				{
					buf.SetWeapon(pair.Value);
				}
				else
				{
					// Setup runs only when the card is created, so the user weapon comes from
					// whichever variant the enumeration reaches first for this base_id.
					var userWeapon = ShopManager.Data.GetUserWeapon(pair.Value);
					var buf_object = partsPrefab.CloneAsChildren(parent, CloneMode.FollowParent);
					buf_object.transform.localScale = Vector3.one;
					buf = buf_object.GetComponent<GirlParts>();
					weaponParts[pair.Value.base_id] = buf;
					buf.SetWeapon(pair.Value);
					buf.Setup(userWeapon, draggable);
				}
			}
			SetGridSort();
		}

		public void RefreshList()
		{
			foreach(var pair in ShopManager.Data.UserWeapons)
			{
				var baseId = pair.Value.weapon.base_id;
				GirlParts buf;
				if (weaponParts.TryGetValue(baseId, out buf))
				{
					buf.Resetup(pair.Value);
				}
			}
			grid.enabled = true;
		}

		private void SetGridSort()
		{
			draggable.transform.localPosition = Vector3.zero;
			grid.sorting = UIGrid.Sorting.Custom;
			grid.onCustomSort = GridSort;
			grid.enabled = true;
		}

		private static int GridSort(Transform a, Transform b)
		{
			var girlA = a.GetComponent<GirlParts>();
			var girlB = b.GetComponent<GirlParts>();
			return girlA.Weapon.sort_order - girlB.Weapon.sort_order;
		}

		public void ClearList()
		{
			foreach (Transform child in grid.transform)
			{
				Object.Destroy(child.gameObject);
			}
			weaponParts.Clear();
		}
	}
}
