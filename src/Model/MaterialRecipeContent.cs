/*
 * Serializable pair of an item id and an item quantity.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class MaterialRecipeContent
	{
		public int item_id;

		public int item_quantity;
	}
}
