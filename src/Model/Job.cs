/*
 * Serializable job definitions: Job plus its abilities, a single arts and skills. Each ability
 * references an AbilityRank by both id and object.
 */
using System;

namespace Model
{
	[Serializable]
	public class Job
	{
		public int id;
		public string name;
		public string kana;
		public int rarity;
		public string code;
		/// <summary>
		/// only_partner and displayable are flags; sort_order is an int ordering key.
		/// </summary>
		public bool only_partner;
		public int job_arts_id;
		public int texture_id;
		public string description;
		public int max_level;
		public int sort_order;
		public bool displayable;

		public JobAbility[] job_abilities;
		public JobArts job_arts;
		public JobSkill[] job_skills;
	}

	/// <summary>
	/// A job ability keyed by a data_type string and a data_id, with its rank as an id and as an
	/// embedded AbilityRank.
	/// </summary>
	[Serializable]
	public class JobAbility
	{
		public string data_type;
		public int data_id;
		public int ability_rank_id;
		public AbilityRank ability_rank;
	}

	/// <summary>
	/// Job arts with a cost, a range, a math type and a double value.
	/// </summary>
	[Serializable]
	public class JobArts
	{
		public int id;
		public string name;
		public string description;
		public int cost;
		public string range;
		public string math_type;
		public double value;
	}

	/// <summary>
	/// A job skill naming its parameter, range and math type, with a double value.
	/// </summary>
	[Serializable]
	public class JobSkill
	{
		public int id;
		public string name;
		public string description;
		public string parameter;
		public string range;
		public string math_type;
		public double value;
	}
}
