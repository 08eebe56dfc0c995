using System;

namespace Model
{
	/// <summary>
	/// Dock opening response returning the diamond amount.
	/// </summary>
	[Serializable]
	public class DockOpenResult : ApiResponse
	{
		public int diamond_amount;
	}
}
