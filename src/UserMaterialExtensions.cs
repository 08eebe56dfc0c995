/*
 * Extension methods that classify master Material records by their parameter_type string and turn
 * a user's materials into an ordered array of user-material ids. SortIds looks up each entry's
 * master record through Material(), which queries MasterData on every call. It then chains filters
 * and one ordering from a MateriaSort, and the lazy query only runs at ToArray.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nordatro;
using Nordatro.Sort;
using Model;

public static class UserMaterialExtensions
{
    /// <summary>
    /// True only for the exact, case-sensitive string "ParameterUp"; any other value, including
    /// null, gives false.
    /// </summary>
    public static bool TypeParameter(this Material material)
    {
        return material.parameter_type == "ParameterUp";
    }

    public static bool TypeSpecial(this Material material)
    {
        return material.parameter_type == "Special";
    }

    /// <summary>
    /// Each listed MateriaType matches the parameter_type string of the same spelling; an enum
    /// value with no case returns false, so that type in a filter matches nothing.
    /// </summary>
    public static bool ParameterTypeMatch(this Material material, MateriaType type)
    {
        switch (type)
        {
            case MateriaType.Attack:
                return material.parameter_type == "Attack";
            case MateriaType.Defense:
                return material.parameter_type == "Defense";
            case MateriaType.HP:
                return material.parameter_type == "HP";
            case MateriaType.Speed:
                return material.parameter_type == "Speed";
            case MateriaType.Bonus:
                return material.parameter_type == "Bonus";
            case MateriaType.Special:
                return material.parameter_type == "Special";
            default:
                return false;
        }
    }

    public static Material Material(this UserMaterial uMaterial)
    {
        return MasterData.GetMaterial(uMaterial.material_id);
    }

    public static int[] SortIds(this IEnumerable<UserMaterial> list, MateriaSort sort)
    {
        // 不正・無効データを除いた後、タイプ→属性→条件で絞り込む
        IEnumerable<UserMaterial> result = list.Where(um => um.Material() != null);

        if (0 < sort.types.Count)
        {
            // A material is kept when it matches at least one selected type, so the types combine
            // as an OR; an empty list skips this filter.
            result = result.Where(um => sort.types.Any(t => um.Material().ParameterTypeMatch(t)));
        }

        if (0 < sort.elements.Count)
        {
            IEnumerable<int> elements = sort.elements.Select(element => (int)element);
            result = result.Where(um => {
        
                int id = um.Material().element_id;
                // Element id 0 always passes, so with elements [1] a material of element 0 or 1 is
                // kept and one of element 2 is dropped.
                return id == 0 || elements.Contains(id);
            });
        }

        // Only Yes and No narrow the list; any other condition value leaves it unchanged.
        switch (sort.condition)
        {
            case MateriaCondition.Yes:
                result = result.Where(um => um.Material().conditional_parameter);
                break;
            case MateriaCondition.No:
                result = result.Where(um => !um.Material().conditional_parameter);
                break;
        }

        // Every order except Get breaks ties by material_id ascending; an order value with no case
        // leaves the filtered list in input order.
        switch (sort.order)
        {
            case MateriaSort.Order.Effect:
                result = result.OrderBy(um => um.value_rank.SortRankNumber())
                               .ThenBy(um => um.value)
                               .ThenBy(um => um.material_id);
                break;
            case MateriaSort.Order.Karat:
                result = result.OrderBy(um => um.purity)
                               .ThenBy(um => um.material_id);
                break;
            case MateriaSort.Order.Level:
                result = result.OrderBy(um => um.level)
                               .ThenBy(um => um.material_id);
                break;
            case MateriaSort.Order.Rarity:
                result = result.OrderBy(um => um.Material().rarity)
                               .ThenBy(um => um.material_id);
                break;
            case MateriaSort.Order.Weight:
                result = result.OrderBy(um => um.weight)
                               .ThenBy(um => um.material_id);
                break;
            case MateriaSort.Order.Get:
                result = result.OrderBy(um => um.id);
                break;
            case MateriaSort.Order.Quantity:
                // The grouping runs at once over the filtered sequence, so counts cover only
                // entries that passed the filters; three entries sharing material_id 5 each sort
                // with key 3.
                Dictionary<int, int> counts = result.GroupBy(um => um.material_id).ToDictionary(g => g.Key, g => g.Count());
                result = result.OrderBy(um => counts.ContainsKey(um.material_id) ? counts[um.material_id] : 0)
                               .ThenBy(um => um.material_id);
                break;
        }

        // The whole sorted list is flipped, so ties on the main key come out by descending
        // material_id.
        if (sort.reverse)
        {
            result = result.Reverse();
        }

        return result.Select(uw => uw.id).ToArray();
    }
}
