/*
 * Serializable owned materia record: ids, weight, purity, level, value and value rank, plus
 * protect, is_new and new_weight_record flags.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class UserMaterial
	{
		public int id;

		public int material_id;

		public double weight;

		public double purity;

		public int level;

		public double value;

		public string value_rank;

		public bool protect;

		public bool is_new;

		public bool new_weight_record;
	}
}
