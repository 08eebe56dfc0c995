using System;

namespace Model
{
	/// <summary>
	/// Serializable dungeon with its area, name, description, background and sequence.
	/// </summary>
	[Serializable]
	public class Dungeon
	{
		public int id;
		public int area_id;
		public string name;
		public string description;
		public int background_id;
		public int sequence;
	}
}
