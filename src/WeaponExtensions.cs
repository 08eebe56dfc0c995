/*
 * Extension methods on Weapon. EvolutionRecipe looks up the master recipe by weapon id. SortIds
 * narrows a weapon list by the WeaponSort's rank, element, type and skill settings, orders and
 * optionally reverses it, then projects each weapon through a selector. The shorter overload
 * passes w => w.id, so callers that need a different value per weapon use the selector overload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nordatro;
using Nordatro.Sort;
using Model;

public static class WeaponExtensions
{
    public static EvolutionRecipe EvolutionRecipe(this Weapon weapon)
    {
        return Nordatro.MasterData.GetEvolutionRecipe(weapon.id);
    }
    public static int[] SortIds(this IEnumerable<Weapon> list, WeaponSort sort)
    {
        return list.SortIds(sort, w => w.id);
    }

    public static int[] SortIds(this IEnumerable<Weapon> list, WeaponSort sort, Func<Weapon, int> onSelect)
    {
        IEnumerable<Weapon> result = list;

        // Each list filter casts the enum values to int, compares them with the weapon field,
        // keeps a weapon that matches any entry, and is skipped when its list is empty.
        if (0 < sort.ranks.Count)
        {
            IEnumerable<int> ranks = sort.ranks.Select(rank => (int)rank);
            result = result.Where(w => ranks.Contains(w.rarity));
        }

        if (0 < sort.elements.Count)
        {
            IEnumerable<int> elements = sort.elements.Select(element => (int)element);
            result = result.Where(w => elements.Contains(w.element_id));
        }

        if (0 < sort.types.Count)
        {
            IEnumerable<int> types = sort.types.Select(type => (int)type);
            result = result.Where(w => types.Contains(w.weapon_type_id));
        }

        // Switch.On keeps weapons with event skills and Off keeps those without; any other value
        // applies no skill filter.
        if (sort.skill == Switch.On)
        {
            result = result.Where(w => w.has_event_weapon_skills);
        }
        else if (sort.skill == Switch.Off)
        {
            result = result.Where(w => !w.has_event_weapon_skills);
        }

        // ソート設定→出現順の順に並び変える
        switch (sort.order)
        {
            case WeaponSort.Order.Element:
                result = result.OrderBy(w => w.element_id)
                               .ThenBy(w => w.sort_order);
                break;
            case WeaponSort.Order.WeaponType:
                result = result.OrderBy(w => w.weapon_type_id)
                               .ThenBy(w => w.sort_order);
                break;
            case WeaponSort.Order.Rank:
                result = result.OrderBy(w => w.rarity)
                               .ThenBy(w => w.sort_order);
                break;
            case WeaponSort.Order.Hit:
                // The key is the sum of the ints taken from attack_hits, so hits giving 2 and 3
                // sort as 5.
                result = result.OrderBy(w => w.attack_hits.ToIntArray().Sum())
                               .ThenBy(w => w.sort_order);
                break;
            case WeaponSort.Order.Kana:
                result = result.OrderBy(w => w.kana)
                               .ThenBy(w => w.sort_order);
                break;
            // Unlisted orders use sort_order alone, which is also the tiebreak for every other
            // case.
            default:
                result = result.OrderBy(w => w.sort_order);
                break;
        }

        if (sort.reverse)
        {
            result = result.Reverse();
        }

        return result.Select(onSelect).ToArray();
    }
}
