using System;

namespace Model
{
	/// <summary>
	/// Serializable map position as double x and y.
	/// </summary>
	[Serializable]
	public class MapPosition
	{
		public double x;
		public double y;
	}
}
