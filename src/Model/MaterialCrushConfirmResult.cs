/*
 * Serializable ApiResponse subclass with a can_crush flag and item quantities.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class MaterialCrushConfirmResult : ApiResponse
	{
		public bool can_crush;

		public ItemQuantity[] item_quantities;
	}
}
