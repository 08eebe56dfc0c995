/*
 * Holds the title ordering and reverse flag; Clear resets them to Number and true, and Copy
 * duplicates both.
 */
namespace Nordatro.Sort
{
	public class TitleSort
	{
		public enum Order
		{
			Number,
			Kane,
			Get,
		}

		public Order order;
		public bool reverse = true;

		public void Clear()
		{
			order = Order.Number;
			reverse = true;
		}

		public TitleSort Copy()
		{
			TitleSort result = new TitleSort();
			result.order = order;
			result.reverse = reverse;
			return result;
		}
	}
}
