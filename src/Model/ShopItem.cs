/*
 * Serializable shop entry: id, texts, quantity, price, limit flag and the item it sells.
 */
using System;
using SimpleJson;


namespace Model
{
	[Serializable]
	public class ShopItem
	{
		public int id;
		public string name;
		public string description;
		public int quantity;
		public int price;
		public bool limit_over;
		public Item item;

	}
}
