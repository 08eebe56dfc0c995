/*
 * Filters and orders material recipes according to a RecipeSort and returns their ids. Each
 * recipe's Material is looked up in MasterData whenever it is needed. The LINQ chain is deferred,
 * so every lookup, filter and ordering runs during the final ToArray.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Model;
using Nordatro;
using Nordatro.Sort;

public static class MaterialRecipeExtensions
{
	/// <summary>材料取得</summary>
	public static Material Material(this MaterialRecipe recipe)
	{
		return MasterData.GetMaterial(recipe.material_id);
	}

	/// <summary>ファンクションソート反映後の素材IDリストを取得</summary>
	public static int[] SortIds(this IEnumerable<MaterialRecipe> list, RecipeSort sort)
	{
		// Recipes with no material are dropped first, so the later lambdas can call Material()
		// without null checks.
		var materials = list.Where(r => null != r.Material());

		// 素材種
		if(0 < sort.types.Count) materials = materials.Where(r => sort.types.Any(t => r.Material().ParameterTypeMatch(t)));
		if(0 < sort.elements.Count)
		{
			var elements = sort.elements.Select(element => (int)element);
			materials = materials.Where(um => {
                var elementId = um.Material().element_id;
                // Element 0 passes any element filter. For example, with elements {1, 2}, ids 0, 1
                // and 2 pass and 3 is dropped.
                return elementId == 0 || elements.Contains(elementId); //「なし」ならトレジャーを表示する
            });
		}

		// 条件付きパラメータの有無
		switch(sort.condition)
		{
			case MateriaCondition.Yes : materials = materials.Where(r => r.Material().conditional_parameter); break;
			case MateriaCondition.No : materials = materials.Where(r => !r.Material().conditional_parameter); break;
			default : break;
		}

		// 並び替え
		switch(sort.order)
		{
			// Each order ends with recipe id as its last tiebreak. Effect order sorts by rank
			// number first, then by initial_value.
			case RecipeSort.Order.Effect : materials = materials.OrderBy(r => r.Material().initial_value_rank.SortRankNumber()).ThenBy(r => r.Material().initial_value).ThenBy(r => r.id); break;
			case RecipeSort.Order.Rarity : materials = materials.OrderBy(r => r.Material().rarity).ThenBy(r => r.id); break;
			case RecipeSort.Order.Quantity : materials = materials.OrderBy(r => r.user_owned_quantity).ThenBy(r => r.id); break;
			default : break;
		}

		// Reversing flips the whole result, including the id tiebreak, and it also applies when no
		// order case matched.
		if(sort.reverse) materials = materials.Reverse();

		return materials.ToArray().Select(mr => mr.id).ToArray();
	}
}
