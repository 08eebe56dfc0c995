/*
 * Serializable ApiResponse subclass carrying a result text, four currency amounts, the result
 * items and the updated user items.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class SlotMachineResult : ApiResponse
	{
		public string result_text;

		public int ruby_amount;

		public int emerald_amount;

		public int medal_amount;

		public int diamond_amount;

		public SlotMachineResultItem[] result_items;

		public UserItem[] user_items;
	}
}
