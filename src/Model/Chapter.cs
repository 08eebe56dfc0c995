using System;

namespace Model
{
	/// <summary>
	/// Serializable chapter with its part id, name prefix, name and sequence.
	/// </summary>
	[Serializable]
	public class Chapter
	{
		public int id;
		public int part_id;
		public string name_prefix;
		public string name;
		public int sequence;
	}
}
