using System;

namespace Model
{
	/// <summary>
	/// Serializable experience change with before and after values, their differences, per-level
	/// exp and max level.
	/// </summary>
	[Serializable]
	public class ExpGrowth
	{
		public int before_exp;
		public int after_exp;
		public int exp_difference;
		public int before_level;
		public int after_level;
		public int level_difference;
		/// <summary>
		/// level_up_exps is an int array, separate from the single exp values above.
		/// </summary>
		public int[] level_up_exps;
		public int max_level;
	}
}
