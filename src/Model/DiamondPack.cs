using System;

namespace Model
{
	/// <summary>
	/// Serializable diamond pack in the shop, with price, point and bonus point, store product id,
	/// platform and sale or limit state, plus a list response.
	/// </summary>
	[Serializable]
	public class DiamondPack
	{
		public int id;
		public string name;
		public string type;
		public int price;
		public int point;
		public int bonus_point;
		public string description;
		public string product_id;
		public int platform;
		/// <summary>
		/// Limits come as flags next to their values: has_time_limit with time_left, has_buy_limit
		/// with rest_count, and limit_over as a separate flag.
		/// </summary>
		public bool limit_over;
		public int time_left;
		public bool has_time_limit;
		public int rest_count;
		public bool has_buy_limit;
		public bool sale;
	}

	[Serializable]
	public class DiamondPackList : ApiResponse
	{
		public DiamondPack[] diamond_packs;
	}
}
