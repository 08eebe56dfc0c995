/*
 * Serializable ApiResponse subclass holding four currency amounts and an array of ItemQuantity
 * entries.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class MaterialCrushResult : ApiResponse
	{
		public int ruby_amount;

		public int emerald_amount;

		public int medal_amount;

		public int diamond_amount;

		public ItemQuantity[] item_quantities;
	}
}
