/*
 * Serializable ability rank with a name, positive and negative values, and the rank as both a
 * number and a string.
 */
using System;

namespace Model
{
	[Serializable]
	public class AbilityRank
	{
		public string name;
		public double positive_value;
		public double negative_value;
		public int rank;
		public string rank_string;
	}
}
