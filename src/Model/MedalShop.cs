using System;

namespace Model
{
	/// <summary>
	/// Serializable medal shop response with a banner and separate weapon and item lists of
	/// MedalShopItem.
	/// </summary>
	[Serializable]
	public class MedalShop : ApiResponse
	{
		public Banner banner;
		public MedalShopItem[] weapon_medal_shop_items;
		public MedalShopItem[] item_medal_shop_items;
	}

	/// <summary>
	/// A shop entry with a content type and id, quantity, price, display and sort order, mature,
	/// and the Item or Weapon.
	/// </summary>
	[Serializable]
	public class MedalShopItem
	{
		public int id;
		public int content_id;
		public string content_type;
		public int quantity;
		public int price;
		public bool displayable;
		public int sort_order;
		public int mature;
		public Item item;
		public Weapon weapon;
	}
}
