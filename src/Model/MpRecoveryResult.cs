using System;

namespace Model
{
	/// <summary>
	/// MP recovery response with the new MP and diamond amount.
	/// </summary>
	[Serializable]
	public class MpRecoveryResult : ApiResponse
	{
		public int mp;
		public int diamond_amount;
	}
}
