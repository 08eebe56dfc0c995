/*
 * Serializable item definitions: Item, with usage conditions and duration, and its crafting
 * materials and battle effects.
 */
using System;

namespace Model
{
	[Serializable]
	public class Item
	{
		public int id;
		public string type;
		public string category;
		public string name;
		public string description;
		/// <summary>
		/// target_rarity, consumable, displayable and max_quantity set how the item is used, shown
		/// and capped.
		/// </summary>
		public int target_rarity;
		public bool consumable;
		public bool displayable;
		public int max_quantity;
		/// <summary>
		/// The condition is given as a type string, a double value and an int effect percentage.
		/// </summary>
		public string condition_type;
		public double condition_value;
		public int condition_effect_percentage;
		public string duration_type;
		public double duration_value;

		/// <summary>
		/// effects and expired_effects are separate lists of the same ItemBattleEffect type.
		/// </summary>
		public ItemMaterial[] item_materials;
		public ItemBattleEffect[] effects;
		public ItemBattleEffect[] expired_effects;
	}

	/// <summary>
	/// One battle effect: a math type, a parameter type and value, and a target element id.
	/// </summary>
	[Serializable]
	public class ItemBattleEffect
	{
		public string math_type;
		public string parameter_type;
		public double parameter_value;
		public int target_element_id;
	}

	/// <summary>
	/// One material: material_item_id and quantity needed for item_id.
	/// </summary>
	[Serializable]
	public class ItemMaterial
	{
		public int item_id;
		public int material_item_id;
		public int quantity;
	}
}
