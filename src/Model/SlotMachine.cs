/*
 * Serializable record of a slot machine's id, texts and an ItemQuantity cost.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class SlotMachine
	{
		public int id;

		public string name;

		public string description;

		public string contents_text;

		public ItemQuantity cost;
	}
}
