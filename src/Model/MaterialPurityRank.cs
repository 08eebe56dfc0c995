/*
 * Serializable record of a rank string with min and max purity bounds.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class MaterialPurityRank
	{
		public string rank;

		public double min_purity;

		public double max_purity;
	}
}
