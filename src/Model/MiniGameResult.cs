using System;

namespace Model
{
	/// <summary>
	/// Mini game response with the diamond reward.
	/// </summary>
	[Serializable]
	public class MiniGameResult : ApiResponse
	{
		public int diamond_reward;
	}
}
