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
	}
}
