/*
 * Builds the shop item grid: one ItemParts card per ShopItem from ShopManager.Data, plus a locally
 * built photo entry in the secret shop, sorted by SortOrder. RefreshList re-reads each item by id
 * and either sets its card up again or destroys the card when the item is gone. ClearList destroys
 * every card.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace ShopEngine.UI
{
	public class ItemGrid : MonoBehaviour
	{
		[SerializeField]
		private Prefab itemPrefab;
		[SerializeField]
		private UIDraggableCamera draggable;
		[SerializeField]
		private UIGrid grid;

		private Dictionary<int, ItemParts> itemParts = 
			new Dictionary<int, ItemParts>();

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		public void MakeList()
		{
			if (ShopManager.ShopType == Task.ShopType.Secret)
			{
				ShopItem item = CreatePhotoShop();
				CreatePrefab(item);
			}
			foreach(var pair in ShopManager.Data.ShopItems)
			{
				CreatePrefab(pair.Value);
			}
			SetGridSort();
		}

		private ShopItem CreatePhotoShop()
		{
			return new ShopItem(0, "盗撮した魔剣の写真", "item_1", 
				"図鑑に記録できなかった改造前の魔剣の被弾写真を入手できます。",
				-1, -1, null, 0, -1f, true, 0);
		}

		public void RefreshList()
		{
			// The keys are copied first because entries are removed inside the loop, and removing
			// them while enumerating the live key collection would fail. Id 0 is skipped;
			// ItemParts treats that id as the photo entry.
			var ids = itemParts.Keys.ToArray();
			foreach(var id in ids)
			{
				if (id == 0) continue;
				var parts = itemParts[id];
				var item = ShopManager.Data.GetShopItem(id);
				if (item == null)
				{
					parts.gameObject.SetActive(false);
					// Destroy takes effect later in the frame, so the card is detached first to
					// drop it from the grid's children right away.
					parts.transform.SetParent(null);
					Object.Destroy(parts.gameObject);
					itemParts.Remove(id);
				}
				else parts.Setup(item);
			}
			grid.enabled = true;
		}

		private void CreatePrefab(ShopItem shopItem)
		{
			var partsObject = itemPrefab.CloneAsChildren(grid.transform,
				CloneMode.FollowParent);
			var trans = partsObject.transform as RectTransform;
			trans.localScale = Vector3.one;
			ItemParts parts = partsObject.GetComponent<ItemParts>();
			parts.Setup(shopItem, draggable);
			// Add throws on a repeated ItemId, so calling MakeList again without ClearList fails.
			itemParts.Add(shopItem.ItemId, parts);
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
			var itemA = a.GetComponent<ItemParts>();
			var itemB = b.GetComponent<ItemParts>();
			return itemA.Item.SortOrder - itemB.Item.SortOrder;
		}

		public void ClearList()
		{
			foreach (Transform child in grid.transform)
			{
				Object.Destroy(child.gameObject);
			}
			itemParts.Clear();
		}
	}
}
