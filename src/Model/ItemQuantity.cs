/*
 * Serializable record pairing an item id and name with a quantity.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class ItemQuantity
	{
		public int item_id;

		public string item_name;

		public int quantity;
	}
}
