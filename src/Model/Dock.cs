using System;

namespace Model
{
	/// <summary>
	/// Serializable repair dock state and DockData, the response listing docks with their user
	/// weapons and costs.
	/// </summary>
	[Serializable]
	public class Dock
	{
		public int id;
		public int sequence;
		public int user_weapon_id;
		/// <summary>
		/// finish_time and time_left are both integers; speed_repair_emerald_cost is the emerald
		/// price for this dock.
		/// </summary>
		public int finish_time;
		public bool locked;
		public int time_left;
		public int speed_repair_emerald_cost;
		public Point unlock_cost;
	}

	[Serializable]
	public class DockData : ApiResponse
	{
		/// <summary>
		/// The lost-repair cost and the open confirmation message are set once for the whole
		/// response, not per dock.
		/// </summary>
		public int lost_repair_emerald_cost;
		public string open_confirm_message;
		public Dock[] docks;
		public UserWeapon[] user_weapons;
	}
}
