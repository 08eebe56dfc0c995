/*
 * Filters a user's mini missions by the period string of their mini_mission and returns their ids,
 * with cleared missions first and each group ordered by the mission's sort_order.
 */
using System.Linq;
using System.Collections.Generic;
using Nordatro;
using Nordatro.Sort;
using Model;

public static class UserMiniMissionExtensions
{
    public static int[] SortIds(this IEnumerable<UserMiniMission> list, MiniMissionSort sort)
    {
        IEnumerable<UserMiniMission> result = list;
        // A filter value with no case keeps every mission.
        switch (sort.filter)
        {
            case MiniMissionSort.Filter.Once:
                result = result.Where(um => um.mini_mission.period == "Once");
                break;
            case MiniMissionSort.Filter.Daily:
                result = result.Where(um => um.mini_mission.period == "Daily");
                break;
            case MiniMissionSort.Filter.Weekly:
                result = result.Where(um => um.mini_mission.period == "Weekly");
                break;
            case MiniMissionSort.Filter.Monthly:
                result = result.Where(um => um.mini_mission.period == "Monthly");
                break;
            case MiniMissionSort.Filter.Limited:
                result = result.Where(um => um.mini_mission.period == "Limited");
                break;
        }

        // Cleared maps to key 0 and uncleared to 1, so a cleared mission with sort_order 9 comes
        // before an uncleared one with sort_order 1; this sort has no reverse option.
        result = result.OrderBy(um => um.cleared ? 0 : 1)
                       .ThenBy(um => um.mini_mission.sort_order);

        return result.Select(um => um.id).ToArray();
    }
}
