/*
 * Lets a reused list item refresh itself from a count passed in.
 */
namespace Nordatro
{
	public interface IReuseItem
	{
		void UpdateItem(int count);
	}
}
