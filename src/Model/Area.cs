/*
 * Serializable area description with display, price, duration, timing, scoring and background
 * fields, plus AreaList, an ApiResponse carrying an array of areas.
 */
using System;

namespace Model
{
	[Serializable]
	public class Area
	{
		public int id;
		public string name;
		public string description;
		public int sequence;
		public string pub_name;
		public int duration_min;
		public int medal_price;
		/// <summary>
		/// end_time and time_left are both sent as integers; they are separate fields, and neither
		/// is computed from the other here.
		/// </summary>
		public int end_time;
		public int time_left;
		public int texture_id;
		public string color_code;
		public bool has_count_limit;
		public int background_id;
		public double score_scale;
		public string battle_rule_description;
		public int pvp_background_id;
		/// <summary>
		/// Separate background ids are kept for normal battles, PvP battles and the PvP emerged
		/// case.
		/// </summary>
		public int pvp_emerged_background_id;
	}

	[Serializable]
	public class AreaList : ApiResponse
	{
		public Area[] areas;
	}
}
