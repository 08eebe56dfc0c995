using System;

namespace Model
{
	/// <summary>
	/// Serializable hunt history response: the quest, result, deck, exp, currency before and after,
	/// growth and drops.
	/// </summary>
	[Serializable]
	public class HuntHistory : ApiResponse
	{
		public int id;
		public int hunt_quest_id;
		public string result;
		public int user_deck_sequence;
		public int exp;
		public int job_exp;
		public int ruby;
		public int before_ruby;
		public int emerald;
		public int before_emerald;
		/// <summary>
		/// Growth uses ExpGrowth for the player and one per partner, as BattleResult does.
		/// </summary>
		public ExpGrowth user_growth;
		public ExpGrowth[] partner_growths;
		public DropItem[] drop_items;
	}
}
