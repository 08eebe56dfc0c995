using System;

namespace Model
{
	/// <summary>
	/// Serializable hunt quest with name, reward and drop item ids, difficulty, duration and cost.
	/// </summary>
	[Serializable]
	public class HuntQuest
	{
		public int number;
		public string name;
		public string description;
		public int[] reward_item_ids;
		public int[] drop_item_ids;
		public int difficulty;
		public int duration;
		public int cost;
	}
}
