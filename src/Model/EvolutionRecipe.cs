using System;

namespace Model
{
	/// <summary>
	/// Serializable weapon evolution recipe: a before and after weapon id, a required level and
	/// mature, and the item quantities needed.
	/// </summary>
	[Serializable]
	public class EvolutionRecipe
	{
		public int before_weapon_id;
		public int after_weapon_id;
		public int required_level;
		public int required_mature;
		/// <summary>
		/// Eleven fixed slots from item_1_quantity to item_11_quantity hold quantities without item
		/// ids; item_quantities holds item id and quantity pairs.
		/// </summary>
		public int item_1_quantity;
		public int item_2_quantity;
		public int item_3_quantity;
		public int item_4_quantity;
		public int item_5_quantity;
		public int item_6_quantity;
		public int item_7_quantity;
		public int item_8_quantity;
		public int item_9_quantity;
		public int item_10_quantity;
		public int item_11_quantity;
		public EvolutionRecipe_ItemQuantity[] item_quantities;
	}

	/// <summary>
	/// Pairs one item id with the quantity the recipe requires.
	/// </summary>
	[Serializable]
	public class EvolutionRecipe_ItemQuantity
	{
		public int item_id;
		public int quantity;
	}
}
