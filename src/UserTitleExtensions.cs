/*
 * Orders a user's titles by the TitleSort order, optionally reversed, and returns title_id values
 * rather than user-title ids.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Nordatro;
using Nordatro.Sort;
using Model;

public static class UserTitleExtensions
{
    public static int[] SortIds(this IEnumerable<UserTitle> list, TitleSort sort)
    {
        IEnumerable<UserTitle> result = null;
        switch (sort.order)
        {
            case TitleSort.Order.Number:
                result = list.OrderBy(ut => ut.title.number);
                break;
            case TitleSort.Order.Kane:
                result = list.OrderBy(ut => ut.title.name);
                break;
            case TitleSort.Order.Get:
                result = list.OrderBy(ut => ut.created_time);
                break;
            // An order value with no case sorts by title_id ascending.
            default:
                result = list.OrderBy(ut => ut.title_id);
                break;
        }

        // Reversing after the sort makes every order descending, including the title_id fallback.
        if (sort.reverse)
        {
            result = result.Reverse();
        }

        return result.Select(uw => uw.title_id).ToArray();
    }
}
