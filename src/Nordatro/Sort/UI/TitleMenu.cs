/*
 * Edits a private copy of a title sort setting. Setup copies the given sort, each OnTitle picks an
 * order and repaints the buttons so only those with a matching order look pressed, and OnClose
 * passes the edited copy with its reverse flag to onClose, while OnCancel passes null.
 */
using System;
using UnityEngine;

namespace Nordatro.Sort.UI {
	public class TitleMenu : MonoBehaviour {
		[SerializeField]
		private SelectTitle[] selectTitles;
		
		public Action<TitleSort> onClose;

		private TitleSort titleSort = new TitleSort ();

		public void Setup (TitleSort sort) {
			// Copying keeps the choices off the caller's object until OnClose hands them back.
			titleSort = sort.Copy ();
			Refresh ();
		}

		public void OnTitle (SelectTitle order) {
			titleSort.order = order.order;
			Refresh ();
		}

		public void Refresh () {
			foreach (var title in selectTitles) {
				title.SetPress (titleSort.order == title.order);
			}
		}

		public void OnClose (bool reverse) {
			titleSort.reverse = reverse;
			if (onClose != null) {
				onClose (titleSort);
			}
		}

		public void OnCancel () {
			if (onClose != null) {
				onClose (null);
			}
		}
	}
}
