/*
 * Title selector panel. Setup rebuilds the sorted title list and resets the ReuseScroll to that
 * many items. Refresh redraws only the current title and the existing rows, and OnSort opens the
 * sort menu.
 */
using UnityEngine;
using UnityEngine.UI;
using Manager = PlayerStatus.Manager;

namespace PlayerStatus.UI {
	/// <summary>
	/// 称号のセレクタ
	/// </summary>
	public class TitleSelect : MonoBehaviour {
		[SerializeField]
		private TitleParts currentTitle;
		[SerializeField]
		private Nordatro.ReuseScroll reuseScroll;
		
		public void SetActive (bool value) {
			gameObject.SetActive (value);
		}

		public void Setup () {
			var items = Manager.Data.CreateSortUserTitle ();
			currentTitle.Setup (Manager.Data.CurrentTitle);
			reuseScroll.InitPanel ();
			reuseScroll.Setup (items.Length, 0);
		}

		public void Refresh () {
			currentTitle.Setup (Manager.Data.CurrentTitle);
			reuseScroll.Refresh ();
		}

		public void OnSort () {
			Manager.Front.TitleSort.SetActive (true);
		}
	}
}
