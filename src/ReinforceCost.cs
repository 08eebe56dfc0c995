/*
 * Keeps the reinforce cost table in MasterData.ReinforceCosts and sums its per-level costs for a
 * weapon rarity; GetCost returns 0 while that table is null.
 */
using System.Collections.Generic;
using System.Linq;
using Nordatro;
using Model;

public class ReinforceCost
{
    /// <summary>
    /// Takes the cost table from the master data (the login flow that does not go through
    /// MasterData.Set).
    /// </summary>
    public static void LoadReinforceCost(Model.ReinforceCost[] costs)
    {
        MasterData.ReinforceCosts = MasterData.SafeEnumerable(costs).ToList();
    }

    /// <summary>
    /// Sums one cost column over every entry whose level lies in [current, next), with the column
    /// chosen by rarity and value1 used for any rarity outside 1 to 4. Example: rarity 2 (AA),
    /// current 3, next 5 adds value2 of the level 3 and level 4 entries. Returns 0 when current
    /// &gt;= next.
    /// </summary>
    public static int GetCost(int rarity, int current, int next)
    {
        List<Model.ReinforceCost> costs = MasterData.ReinforceCosts;
        if (costs != null)
        {
            if (current >= next)
            {
                return 0;
            }
            var targetCosts = costs.Where(cost => current <= cost.level && cost.level < next);
            switch(rarity)
            {
                case (int)Rarity.A: return targetCosts.Select(cost => cost.value1).Sum();
                case (int)Rarity.AA: return targetCosts.Select(cost => cost.value2).Sum();
                case (int)Rarity.S: return targetCosts.Select(cost => cost.value3).Sum();
                case (int)Rarity.SS: return targetCosts.Select(cost => cost.value4).Sum();
                default: return targetCosts.Select(cost => cost.value1).Sum();
            }
        } else
        {
            return 0;
        }
    }

    enum Rarity
    {
        A = 1,
        AA = 2,
        S = 3,
        SS = 4
    }
}
