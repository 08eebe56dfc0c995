/*
 * Keeps a static table of weapon evolution recipes keyed by the weapon before evolution, filled
 * once from server records by LoadEvolutionRecipe. Each recipe holds the resulting weapon, the
 * level needed and a list of item id and quantity pairs. IsItemEnough checks those pairs against
 * the user's item counts, and GetRecipe returns an empty placeholder for weapons without an entry.
 */
using UnityEngine;
using System.Collections.Generic;
using Model;

namespace ReinforceEngine
{
	//武器の進化のレシピ
	public class RemodelEvolutionRecipe
	{
		//必要なレベル
		public int requiredLevel;
		//進化後の武器のID
		public int afterWeaponId;
		//レシピのリスト
		public List<EvolutionRecipe> recipes;
		
		public bool IsItemEnough()
		{
			// Returns false at the first item the user holds fewer of than required; an empty list
			// returns true.
			foreach(var szEvolutionRecipe in recipes)
			{
				if (Menu.UserManager.ItemQuantity(szEvolutionRecipe.itemId) < szEvolutionRecipe.quantity)
				{
					return false;
				}
			}
			
			return true;	
		}

		/// <summary>
		/// The evolution recipe list.
		/// Key: 武器のID
		/// Value: レシピ
		/// </summary>
		private static Dictionary<int, RemodelEvolutionRecipe> evolutionRecipeList = new Dictionary<int, RemodelEvolutionRecipe>();

		public RemodelEvolutionRecipe(int nextWeaponId, int requiredLevel, List<EvolutionRecipe> recipes)
		{
			this.afterWeaponId = nextWeaponId;
			this.requiredLevel = requiredLevel;
			this.recipes = recipes;
		}
		
		//武器の進化に必要なレシピのデータ
		public class EvolutionRecipe
		{
			/// <summary>
			/// Pairs an item id with the quantity of it that the recipe requires.
			/// </summary>
			public int itemId;
			public int quantity;	
			
			public EvolutionRecipe(int itemId, int quantity)
			{
				this.itemId = itemId;
				this.quantity = quantity;
			}
		}
		
		//武器の進化のデータ
		public static RemodelEvolutionRecipe GetRecipe(int weaponId)
		{
			// An unknown weapon id gets a new recipe with afterWeaponId 0, requiredLevel 0 and a
			// null list rather than null; the placeholder is not added to the table.
			return evolutionRecipeList.ContainsKey(weaponId) ? evolutionRecipeList[weaponId] : new RemodelEvolutionRecipe(0, 0, null);
		}

		public static Dictionary<int, RemodelEvolutionRecipe> List
		{
			// Returns the live table itself, so changes made through it are seen by GetRecipe.
			get { return evolutionRecipeList; }
		}

		public static void LoadEvolutionRecipe(Model.EvolutionRecipe[] recipes)
		{
			// Loads only into an empty table, so later calls are ignored; a repeated
			// before_weapon_id within one array makes Dictionary.Add throw.
			if (evolutionRecipeList.Count != 0)
			{
				return;
			}

			foreach (Model.EvolutionRecipe szRecipe in recipes)
			{
				// The eleven quantity fields map in order to item ids 1 to 11, and only positive
				// quantities are kept. For example, item_3_quantity 5 with all others 0 gives a
				// single entry: item 3, quantity 5.
				var needItems = new List<RemodelEvolutionRecipe.EvolutionRecipe>();
				if(szRecipe.item_1_quantity > 0) needItems.Add(new RemodelEvolutionRecipe.EvolutionRecipe(1, szRecipe.item_1_quantity));
				if(szRecipe.item_2_quantity > 0) needItems.Add(new RemodelEvolutionRecipe.EvolutionRecipe(2, szRecipe.item_2_quantity));
				if(szRecipe.item_3_quantity > 0) needItems.Add(new RemodelEvolutionRecipe.EvolutionRecipe(3, szRecipe.item_3_quantity));
				if(szRecipe.item_4_quantity > 0) needItems.Add(new RemodelEvolutionRecipe.EvolutionRecipe(4, szRecipe.item_4_quantity));
				if(szRecipe.item_5_quantity > 0) needItems.Add(new RemodelEvolutionRecipe.EvolutionRecipe(5, szRecipe.item_5_quantity));
				if(szRecipe.item_6_quantity > 0) needItems.Add(new RemodelEvolutionRecipe.EvolutionRecipe(6, szRecipe.item_6_quantity));
				if(szRecipe.item_7_quantity > 0) needItems.Add(new RemodelEvolutionRecipe.EvolutionRecipe(7, szRecipe.item_7_quantity));
				if(szRecipe.item_8_quantity > 0) needItems.Add(new RemodelEvolutionRecipe.EvolutionRecipe(8, szRecipe.item_8_quantity));
				if(szRecipe.item_9_quantity > 0) needItems.Add(new RemodelEvolutionRecipe.EvolutionRecipe(9, szRecipe.item_9_quantity));
				if(szRecipe.item_10_quantity > 0) needItems.Add(new RemodelEvolutionRecipe.EvolutionRecipe(10, szRecipe.item_10_quantity));
				if(szRecipe.item_11_quantity > 0) needItems.Add(new RemodelEvolutionRecipe.EvolutionRecipe(11, szRecipe.item_11_quantity));

				evolutionRecipeList.Add(szRecipe.before_weapon_id, new RemodelEvolutionRecipe(szRecipe.after_weapon_id, szRecipe.required_level, needItems));
			}
		}
	}	
}
