/*
 * Serializable ApiResponse subclass listing slot machines alongside user items.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class SlotMachineList : ApiResponse
	{
		public SlotMachine[] slot_machines;

		public UserItem[] user_items;
	}
}
