using System;

namespace Model
{
	/// <summary>
	/// Serializable dropped item: item, job texture or weapon ids with a quantity, and the
	/// resulting UserWeapon.
	/// </summary>
	[Serializable]
	public class DropItem
	{
		public int item_id;
		public int job_texture_id;
		public int weapon_id;
		public int quantity;
		public UserWeapon user_weapon;

	}
}
