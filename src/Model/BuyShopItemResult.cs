/*
 * Serializable API response for a shop item purchase, holding emerald and diamond amounts.
 */
using System;
using SimpleJson;


namespace Model
{
	[Serializable]
	public class BuyShopItemResult:ApiResponse
	{
		public int emerald_amount;
		public int diamond_amount;

	}
}
