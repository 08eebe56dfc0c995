using System;

namespace Model
{
	/// <summary>
	/// Purchase response that returns the new emerald and medal amounts.
	/// </summary>
	[Serializable]
	public class BuyItemResult : ApiResponse
	{
		public int emerald_amount;
		public int medal_amount;

	}
}
