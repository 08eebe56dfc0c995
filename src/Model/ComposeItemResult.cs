using System;

namespace Model
{
	/// <summary>
	/// Result text returned by composition.
	/// </summary>
	[Serializable]
	public class ComposeItemResult : ApiResponse
	{
		public string message;
		public int diamond_amount;
		public int medal_amount;
		public int emerald_amount;
		public int ruby_amount;
		/// <summary>True when the item counts must be fetched again instead of patched locally.</summary>
		public bool need_reload;
	}
}
