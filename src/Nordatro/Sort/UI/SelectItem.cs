/*
 * Holds the filter a sort button applies, which ItemMenu.OnFilter copies into its sort.
 */
using UnityEngine;

namespace Nordatro.Sort.UI {
	/// <summary>
	/// 道具並び替えフィルタータイプ.
	/// </summary>
	public class SelectItem : MonoBehaviour {

		public ItemSort.Filter filter;
	}
}
