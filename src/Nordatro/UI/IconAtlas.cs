/*
 * Turns game ids and codes into sprite names and fetches them from one atlas asset. The asset is
 * loaded from Resources as "IconAtlas" on first use and kept in a static field. Every helper
 * builds a name from a fixed prefix, the id or code, and sometimes a suffix, then goes through
 * Find.
 */
using UnityEngine;

namespace Nordatro.UI
{
	public static class IconAtlas
	{
		static AtlasData instance = null;
		static AtlasData Instance => instance ?? (instance = Resources.Load<AtlasData>("IconAtlas"));

		public static Sprite ElementIcon(int id)		=> Find("icon_element_64_" + id);
		/// <summary>
		/// Example: id 3 gives "icon_element_3_l", while ElementIcon(3) gives "icon_element_64_3".
		/// </summary>
		public static Sprite ElementLargeIcon(int id)	=> Find("icon_element_" + id + "_l");
		public static Sprite ElementNoFlameIcon(int id)	=> Find("icon_element_enemy_" + id);
		public static Sprite ElementLabel(int id)		=> Find("label_element_" + id);
		
		public static Sprite WeaponTypeIcon(int id)		=> Find("icon_weapon_type_" + id);
		public static Sprite WeaponTypeLargeIcon(int id)	=> Find("icon_weapon_type_" + id + "_l");
		public static Sprite WeaponTypeMiniIcon(int id)	=> Find("icon_weapon_type_" + id + "_s");
		public static Sprite WeaponTypeLabel(int id)	=> Find("label_weapontype_" + id);
		
		public static Sprite RarityIcon(string code)		=> Find("rarity_" + code);
		/// <summary>
		/// This overload and the string one share the "rarity_" prefix, so rarity 3 and code "3"
		/// find the same sprite.
		/// </summary>
		public static Sprite RarityIcon(int rarity)		=> Find("rarity_" + rarity);
		public static Sprite RarityDetailIcon(string code)	=> Find("rarity_detail_" + code);
		public static Sprite ParameterRank(string rank)		=> Find("parameter_rank_" + rank);
		
		public static Sprite JobRarityIcon(int id)		=> Find("star_job_status_class_" + id + "_s");
		public static Sprite JobRarityBigIcon(int id)	=> Find("star_job_detail_class_" + id);
		
		public static Sprite RankIcon(int id) => Find("icon_rank_" + id);

		public static Sprite MateriaRarity(int rarity)	=> Find("icon_materia_rarity_" + rarity);
		public static Sprite MateriaRarityL(int rarity)	=> Find("icon_materia_rarity_" + rarity + "_l");

		public static Sprite ItemIcon(int id) => Find("icon_item_" + id);

		/// <summary>
		/// Returns null when no sprite in the atlas has exactly this name.
		/// </summary>
		public static Sprite Find(string name) => Instance.FindSprite(name);
	}
}
