using System;

namespace Model
{
	/// <summary>
	/// Serializable mini mission with category, period, clear threshold and sort order. Its reward
	/// appears as reward_item or reward_weapon with reward_quantity, and again as a
	/// MiniMission_Reward.
	/// </summary>
	[Serializable]
	public class MiniMission
	{
		public int id;
		public string category;
		public string period;
		public string name;
		public string description;
		public int clear_threshold;
		public int reward_quantity;
		public int sort_order;
		public Item reward_item;
		public Weapon reward_weapon;
		public MiniMission_Reward reward;
	}

	/// <summary>
	/// Reward given by content type, id and texture id, with a name and a quantity.
	/// </summary>
	[Serializable]
	public class MiniMission_Reward
	{
		public string content_type;
		public int content_id;
		public int content_texture_id;
		public string content_name;
		public int quantity;
	}
}
