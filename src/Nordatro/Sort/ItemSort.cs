/*
 * Holds an item filter and a generate flag; Clear resets them to None and false, and Copy
 * duplicates both into a new instance.
 */
namespace Nordatro.Sort
{
	public class ItemSort
	{
		public enum Filter
		{
			None,
			Stone,
			Key,
			Slate,
			Drag,
			Matter,
			Ticket,
			Etc,
		}

		public Filter filter;
		public bool generate;

		public void Clear()
		{
			filter = Filter.None;
			generate = false;
		}

		public ItemSort Copy()
		{
			ItemSort result = new ItemSort();
			result.filter = filter;
			result.generate = generate;
			return result;
		}
	}
}
