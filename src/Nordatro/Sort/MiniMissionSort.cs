/*
 * Holds one mission filter choice; Clear resets it to All and Copy returns a separate instance.
 */
namespace Nordatro.Sort
{
	public class MiniMissionSort
	{
		public enum Filter
		{
			All,
			Once,
			Daily,
			Weekly,
			Monthly,
			Limited,
		}

		public Filter filter;

		public void Clear()
		{
			filter = Filter.All;
		}

		public MiniMissionSort Copy()
		{
			MiniMissionSort result = new MiniMissionSort();
			result.filter = filter;
			return result;
		}
	}
}
