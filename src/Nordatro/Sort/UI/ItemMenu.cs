using System;

using UnityEngine;

namespace Nordatro.Sort.UI {

	/// <summary>
	/// 道具並び替え.
	/// </summary>
	public class ItemMenu : MonoBehaviour {

		public Action<ItemSort> onClose;

		/// <summary>
		/// Holds a copy so filter edits leave the live sort untouched until onClose hands it over.
		/// </summary>
		private ItemSort itemSort = new ItemSort();

		/// <summary>
		/// Setup the specified sort.
		/// </summary>
		/// <param name="sort">Sort.</param>
		public void Setup(ItemSort sort) {

			itemSort = sort.Copy();
		}

		/// <summary>
		/// フィルターが押された.
		/// </summary>
		/// <param name="select">Select.</param>
		public void OnFilter(SelectItem select) {

			itemSort.filter = select.filter;

			OnClose();
		}

		/// <summary>
		/// クローズ.
		/// </summary>
		public void OnClose() {

			if (null != onClose) {
				onClose(itemSort);
			}
		}

		/// <summary>
		/// キャンセル.
		/// </summary>
		public void OnCancel() {

			if (null != onClose) {
				// null means cancelled; the receiver keeps the current sort.
				onClose(null);
			}
		}
	}
}
