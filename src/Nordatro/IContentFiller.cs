using UnityEngine;

namespace Nordatro
{
	/// <summary>
	/// The source of the rows of a ListScrollRect: how many rows there are, which template each
	/// row uses, and the row object for an index.
	/// </summary>
	public interface IContentFiller
	{
		/// <summary>
		/// Returns the row object for index, set up with its data. obj is a row of the same
		/// itemType to reuse, or null when a new row has to be made.
		/// </summary>
		GameObject GetListItem(int index, int itemType, GameObject obj);

		int GetItemCount();

		/// <summary>
		/// The template number of the row at index; rows are reused only for the same number.
		/// </summary>
		int GetItemType(int index);
	}
}
