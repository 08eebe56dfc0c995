/*
 * Serializable record of an item id, a quantity and a rarity.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class SlotMachineResultItem
	{
		public int item_id;

		public int quantity;

		public int rarity;
	}
}
