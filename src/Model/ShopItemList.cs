/*
 * Serializable API response carrying the array of shop items.
 */
using System;
using SimpleJson;


namespace Model
{
	[Serializable]
	public class ShopItemList:ApiResponse
	{
		public ShopItem[] shop_items;

	}
}
