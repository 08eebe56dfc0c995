using System.Collections.Generic;
using System.Linq;
using Menu;
using Nordatro;
using Model;

namespace ShopEngine
{
	/// <summary>
	/// Holds the shop's loaded lists and the pending trade; null dictionaries mean "not loaded
	/// yet", which the load tasks test before fetching.
	/// </summary>
	public class ShopData
	{
		private Dictionary<int, ShopItem> shopItems;
		private Dictionary<int, UserWeapon> userWeapons;

		public Dictionary<int, ShopItem> ShopItems { get { return shopItems; } }
		public Dictionary<int, UserWeapon> UserWeapons { get { return userWeapons; } }

		public ShopItem TradeItem { get; set; }
		public Weapon TradeWeapon { get; set; }

		public bool IsCutinRily { get; set; }

		/// <summary>
		/// The shops of the portal (GetShops); null until the portal has loaded them.
		/// </summary>
		public Shop[] Shops { get; private set; }

		/// <summary>
		/// Id of the shop picked on the portal.
		/// </summary>
		public int ShopId { get; set; }

		private Dictionary<int, int> itemQuantities = new Dictionary<int, int>();

		public void SetShopList(ShopList list)
		{
			Shops = list.shops;
			itemQuantities.Clear();
			if (list.event_item_quantities != null)
			{
				foreach (var item in list.event_item_quantities)
				{
					itemQuantities[item.item_id] = item.quantity;
				}
			}
		}

		/// <summary>
		/// The user's quantity of an event item sent with the shop list (0 when not sent).
		/// </summary>
		public int ItemQuantity(int itemId)
		{
			return itemQuantities.ContainsKey(itemId) ? itemQuantities[itemId] : 0;
		}

		/// <summary>
		/// Forgets the shop list and the picked shop before the portal loads again.
		/// </summary>
		public void ResetShop()
		{
			Shops = null;
			ShopId = 0;
			itemQuantities.Clear();
		}

		public void SetShopItem(ShopItem[] shopItems)
		{
			// ToDictionary throws on a duplicate ItemId, so the server list must carry unique ids.
			this.shopItems = shopItems.ToDictionary(
				shopItem => shopItem.ItemId,
				shopItem => shopItem
			);
		}
		public ShopItem GetShopItem(int id)
		{
			return shopItems.ContainsKey(id) ? shopItems[id] : null;
		}
		public void SetUserWeapon(UserWeapon[] userWeapons)
		{
			// Keyed by the weapon's base_id, so two owned weapons sharing a base_id would throw
			// here.
			this.userWeapons = userWeapons.ToDictionary(
				userWeapon => MasterData.GetWeapon(userWeapon.weapon_id).base_id,
				userWeapon =>
				{
					userWeapon.weapon = MasterData.GetWeapon(userWeapon.weapon_id);
					return userWeapon;
				}
			);
		}
		public UserWeapon GetUserWeapon(Weapon weapon)
		{
			return userWeapons.ContainsKey(weapon.base_id) ? userWeapons[weapon.base_id] : null;
		}

		public void Clear()
		{
			// Re-arms the intro cut-in so it plays again on the next visit to the secret shop.
			IsCutinRily = true;
			shopItems = null;
			userWeapons = null;
		}
	}
}
