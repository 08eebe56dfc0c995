using System;

namespace Model
{
	/// <summary>
	/// Serializable master data response: a version number and arrays of each master table, from
	/// attack motions to weapon voices.
	/// </summary>
	[Serializable]
	public class MasterDataSet : ApiResponse
	{
		/// <summary>
		/// master_data_version is a plain int; MyData has a field of the same name.
		/// </summary>
		public int master_data_version;
		/// <summary>
		/// guild_multi_message_templates is a plain string array, unlike the typed tables below.
		/// </summary>
		public string[] guild_multi_message_templates;
		public AttackMotion[] attack_motions;
		public EmblemLevel[] emblem_levels;
		public EvolutionRecipe[] evolution_recipes;
		public Item[] items;
		public Job[] jobs;
		public Material[] materials;
		public MaterialTopCharacter[] material_top_characters;
		public PlayVoice[] play_voices;
		public ReinforceCost[] reinforce_costs;
		public Scenario[] scenarios;
		public WeaponParameterRank[] weapon_parameter_ranks;
		public Weapon[] weapons;
		public WeaponVoice[] weapon_voices;
	}
}
