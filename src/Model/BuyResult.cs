using System;

namespace Model
{
	/// <summary>
	/// Purchase response with the ruby, emerald, medal and diamond amounts after buying.
	/// </summary>
	[Serializable]
	public class BuyResult : ApiResponse
	{
		public int ruby_amount;
		public int emerald_amount;
		public int medal_amount;
		public int diamond_amount;
	}
}
