/*
 * Serializable ApiResponse subclass listing shops alongside event item quantities.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class ShopList : ApiResponse
	{
		public Shop[] shops;

		public ItemQuantity[] event_item_quantities;
	}
}
