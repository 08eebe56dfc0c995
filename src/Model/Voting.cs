/*
 * Serializable ApiResponse subclass describing a vote. It holds the span text, button and voting
 * flags, a rule topic code, candidate weapon ids, the total and per-weapon counts, an image URL,
 * two ticket rates, UI strings and two ticket quantities.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class Voting : ApiResponse
	{
		public string span;

		public bool enable_ranking_button;

		public bool enable_voting;

		public string rule_topic_code;

		public int[] candidate_weapon_ids;

		public int total_vote_count;

		public string image_url;

		public int ticket1_rate;

		public int ticket2_rate;

		public string ranking_button_name;

		public string weapon_list_title;

		public string confirm_message;

		public string vote_count_message;

		public string popup_title;

		public VoteCount[] vote_counts;

		public ItemQuantity ticket1_quantity;

		public ItemQuantity ticket2_quantity;
	}
}
