using System;

namespace Model
{
	/// <summary>
	/// Serializable emblem with name, description and a maximum effect scale.
	/// </summary>
	[Serializable]
	public class Emblem
	{
		public int id;
		public string name;
		public string description;
		public double max_effect_scale;
	}
}
