using System;

namespace Model
{
	/// <summary>
	/// Area move response returning the new Area.
	/// </summary>
	[Serializable]
	public class MoveAreaResult : ApiResponse
	{
		public Area area;
	}
}
