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
