using System.Collections.Generic;
using System.Linq;
using Model;
using Nordatro.Sort;

public static class GuildUserSortExtensions
{
	/// <summary>
	/// The user ids of the guild members in the order that the member sort picks: contribution,
	/// days in the guild and rank from the highest, last access from the latest.
	/// </summary>
	public static int[] SortIds(this IEnumerable<GuildUser> list, GuildMemberSort sort)
	{
		IEnumerable<GuildUser> users;
		switch (sort.order)
		{
			case GuildMemberSort.Order.Days : users = list.OrderByDescending(gu => gu.belonging_day_count); break;
			case GuildMemberSort.Order.Rank : users = list.OrderByDescending(gu => gu.user.rank); break;
			case GuildMemberSort.Order.Login : users = list.OrderByDescending(gu => gu.user.accessed_time); break;
			default : users = list.OrderByDescending(gu => gu.contribution); break;
		}
		return users.Select(gu => gu.user_id).ToArray();
	}
}
