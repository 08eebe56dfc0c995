using System.Collections.Generic;
using System.Linq;
using Model;

namespace Nordatro
{
	/// <summary>
	/// マスターデータ
	/// </summary>
	/// <remarks>
	/// Holds the master tables of the last MasterDataSet given to Set, in memory only; Version is 0
	/// until the first Set, so the first comparison with the server's version always loads.
	/// </remarks>
	public static class MasterData
	{
		public static int Version { get; private set; }

		public static Dictionary<int, Weapon> Weapons = new Dictionary<int, Weapon>();
		public static Dictionary<int, Job> Jobs = new Dictionary<int, Job>();
		private static Dictionary<int, Model.Item> items = new Dictionary<int, Model.Item>();
		private static Dictionary<int, Material> materials = new Dictionary<int, Material>();
		private static Dictionary<int, AttackMotion> attackMotions = new Dictionary<int, AttackMotion>();
		private static Dictionary<int, Model.WeaponVoice> weaponVoices = new Dictionary<int, Model.WeaponVoice>();
		/// <summary>
		/// Keyed by the weapon before evolution.
		/// </summary>
		private static Dictionary<int, EvolutionRecipe> evolutionRecipes = new Dictionary<int, EvolutionRecipe>();

		public static List<EmblemLevel> EmblemLevels = new List<EmblemLevel>();
		public static List<Model.WeaponParameterRank> WeaponParameterRanks = new List<Model.WeaponParameterRank>();
		public static List<Model.ReinforceCost> ReinforceCosts = new List<Model.ReinforceCost>();
		public static List<string> MultiMessageTemplates = new List<string>();
		public static List<PlayVoice> PlayVoices = new List<PlayVoice>();
		public static List<MaterialTopCharacter> MaterialTopCharacter = new List<MaterialTopCharacter>();

		/// <summary>
		/// Highest values among the master weapons, the upper end of the status gauges.
		/// </summary>
		public static int MaxWeaponHP { get; private set; }
		public static int MaxWeaponAttack { get; private set; }
		public static int MaxWeaponBreak { get; private set; }
		public static int MaxWeaponDefense { get; private set; }

		/// <summary>
		/// Replaces every table with the ones in data; a table the server left out becomes empty.
		/// </summary>
		public static void Set( MasterDataSet data )
		{
			Version = data.master_data_version;

			Weapons = SafeEnumerable( data.weapons ).ToDictionary( w => w.id );
			Jobs = SafeEnumerable( data.jobs ).ToDictionary( j => j.id );
			items = SafeEnumerable( data.items ).ToDictionary( i => i.id );
			materials = SafeEnumerable( data.materials ).ToDictionary( m => m.id );
			attackMotions = SafeEnumerable( data.attack_motions ).ToDictionary( a => a.id );
			weaponVoices = SafeEnumerable( data.weapon_voices ).ToDictionary( v => v.id );
			evolutionRecipes = SafeEnumerable( data.evolution_recipes ).ToDictionary( r => r.before_weapon_id );

			EmblemLevels = SafeEnumerable( data.emblem_levels ).ToList();
			WeaponParameterRanks = SafeEnumerable( data.weapon_parameter_ranks ).ToList();
			ReinforceCosts = SafeEnumerable( data.reinforce_costs ).ToList();
			MultiMessageTemplates = SafeEnumerable( data.guild_multi_message_templates ).ToList();
			PlayVoices = SafeEnumerable( data.play_voices ).ToList();
			MaterialTopCharacter = SafeEnumerable( data.material_top_characters ).ToList();

			MaxWeaponHP = Weapons.Values.Select( w => w.max_hp ).DefaultIfEmpty().Max();
			MaxWeaponAttack = Weapons.Values.Select( w => w.max_attack ).DefaultIfEmpty().Max();
			MaxWeaponBreak = Weapons.Values.Select( w => w.max_break ).DefaultIfEmpty().Max();
			MaxWeaponDefense = Weapons.Values.Select( w => w.max_defense ).DefaultIfEmpty().Max();
		}

		/// <summary>
		/// A null array enumerates as empty.
		/// </summary>
		public static IEnumerable<T> SafeEnumerable<T>( IEnumerable<T> source )
		{
			return source ?? Enumerable.Empty<T>();
		}

		// The Get methods return null for an id the master does not hold.
		public static Weapon GetWeapon( int id )
		{
			return Weapons.TryGetValue( id );
		}

		public static Job GetJob( int id )
		{
			return Jobs.TryGetValue( id );
		}

		public static Model.Item GetItem( int id )
		{
			return items.TryGetValue( id );
		}

		public static Material GetMaterial( int id )
		{
			return materials.TryGetValue( id );
		}

		public static AttackMotion GetAttackMotion( int id )
		{
			return attackMotions.TryGetValue( id );
		}

		public static Model.WeaponVoice GetWeaponVoice( int id )
		{
			return weaponVoices.TryGetValue( id );
		}

		/// <summary>
		/// The recipe that evolves the given weapon.
		/// </summary>
		public static EvolutionRecipe GetEvolutionRecipe( int weaponId )
		{
			return evolutionRecipes.TryGetValue( weaponId );
		}

		public static EmblemLevel GetEmblemLevel( int emblemId, int level )
		{
			return EmblemLevels.FirstOrDefault( el => el.emblem_id == emblemId && el.level == level );
		}
	}
}
