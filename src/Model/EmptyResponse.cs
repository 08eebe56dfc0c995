using System;

namespace Model
{
	/// <summary>
	/// Response type that adds nothing to ApiResponse, for calls that return no payload.
	/// </summary>
	[Serializable]
	public class EmptyResponse : ApiResponse
	{
	}
}
