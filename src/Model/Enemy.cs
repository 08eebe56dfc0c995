using System;

namespace Model
{
	/// <summary>
	/// Serializable enemy definitions used in battle: the Enemy stats plus EnemyAbility and
	/// EnemyBehavior, which it holds in arrays. An Enemy carries combat stats, timing values,
	/// position, rewards, display ids, abilities, hit and evade rates, and a behavior list.
	/// </summary>
	[Serializable]
	public class Enemy
	{
		public int id;
		public string name;
		public bool boss;
		public int element_id;
		public int attack_effect_id;
		/// <summary>
		/// hp and max_hp are separate fields, so a current value can differ from the maximum.
		/// </summary>
		public int hp;
		public int max_hp;
		public int gp;
		public int attack;
		/// <summary>
		/// hit_rate_rank and evade_rate_rank are plain ints; the hit_rate and evade_rate fields
		/// further down hold HitRate objects with a rank and a rate.
		/// </summary>
		public int hit_rate_rank;
		public int evade_rate_rank;
		public int image_id;
		public double image_scale;
		public double attack_interval;
		public double guard_recovery_time;
		public double break_recovery_time;
		/// <summary>
		/// break_times is an array of doubles, while guard and break recovery times above are
		/// single doubles.
		/// </summary>
		public double[] break_times;
		/// <summary>
		/// The position is three integer coordinates.
		/// </summary>
		public int x;
		public int y;
		public int z;
		public int ruby;
		public int attack_hit;
		public int quest_wave_enemy_id;
		public int gauge_count;
		public bool escape;
		public string defeated_message;
		public int motion_id;
		public int weapon_id;
		public int npc_texture_id;

		public EnemyAbility[] enemy_abilities;
		public HitRate hit_rate;
		public HitRate evade_rate;
		public EnemyBehavior[] enemy_behaviors;
	}

	/// <summary>
	/// One enemy ability, pointing at its source through a data_type string and a data_id, with its
	/// AbilityRank.
	/// </summary>
	[Serializable]
	public class EnemyAbility
	{
		public string data_type;
		public int data_id;
		public AbilityRank ability_rank;
	}

	/// <summary>
	/// One enemy behavior step, with a condition, a weight, attack and hit data, an optional add-on
	/// effect, a special skill and a use limit.
	/// </summary>
	[Serializable]
	public class EnemyBehavior
	{
		public int id;
		public int enemy_id;
		public int number;
		public string condition_type;
		public int condition_param;
		/// <summary>
		/// number and next_enemy_behavior_number are both plain ints on each behavior.
		/// </summary>
		public int next_enemy_behavior_number;
		public int rate;
		public string name;
		public double attack_rate;
		public int hit_count;
		public int effect_id;
		public string motion;
		/// <summary>
		/// The addition_* fields describe an add-on effect with string target, range, math type,
		/// parameter and duration, two double values and an effect id.
		/// </summary>
		public string addition_target;
		public string addition_range;
		public string addition_math_type;
		public string addition_parameter;
		public double addition_parameter_value;
		public string addition_duration;
		public double addition_duration_value;
		public int addition_effect_id;
		public string special_skill_type;
		public double special_skill_value;
		public int limit_count;
		public string animation_clip_name;
		public bool enable_blaze_drive_effect;
	}
}
