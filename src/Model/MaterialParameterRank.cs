/*
 * Serializable record of a parameter name, a rank and a min and max double value.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class MaterialParameterRank
	{
		public string parameter;

		public int rank;

		public double min_value;

		public double max_value;
	}
}
