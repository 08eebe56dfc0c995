using System;

namespace Model
{
	/// <summary>
	/// Serializable emblem level that ties an emblem id and level to an experience range and effect
	/// values.
	/// </summary>
	[Serializable]
	public class EmblemLevel
	{
		public int emblem_id;
		public int level;
		public int min_exp;
		public int max_exp;
		public double effect_scale;
		public double effect_percentage;
	}
}
