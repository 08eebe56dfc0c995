/*
 * Serializable materia definition: id, name, description, rarity, parameter and its type,
 * conditional flag, max level, element and initial value with rank.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class Material
	{
		public int id;

		public string name;

		public string description;

		public int rarity;

		public string parameter;

		public string parameter_type;

		public bool conditional_parameter;

		public int max_level;

		public int element_id;

		public double initial_value;

		public string initial_value_rank;
	}
}
