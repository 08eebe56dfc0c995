/*
 * Holds the guild member list ordering; Clear resets it to Contribute and Copy returns a separate
 * instance.
 */
namespace Nordatro.Sort
{
	public class GuildMemberSort
	{
		public enum Order
		{
			Contribute,
			Days,
			Rank,
			Login,
		}

		public Order order;

		public void Clear()
		{
			order = Order.Contribute;
		}

		public GuildMemberSort Copy()
		{
			GuildMemberSort result = new GuildMemberSort();
			result.order = order;
			return result;
		}
	}
}
