using System;

using UnityEngine;
using UnityEngine.UI;

namespace Item.UI {

	/// <summary>
    /// 道具メニュー.
    /// </summary>
	public class UIMenu : MonoBehaviour {

		[SerializeField]
		private Text pathName;

		/// <summary>
		/// null means the back button does nothing.
		/// </summary>
		private Action onBack;

        /// <summary>
		/// Sets the active.
		/// </summary>
		/// <param name="value">If set to <c>true</c> value.</param>
		public void SetActive(bool value) {

			gameObject.SetActive(value);
		}

		/// <summary>
		/// Sets the path name.
		/// </summary>
		/// <param name="text">表示テキスト.</param>
		public void SetPassName(string text) {

			// Shows the title of the current list view.
			pathName.text = text;
		}

		/// <summary>
		/// Sets the back action.
		/// </summary>
		/// <param name="action">Action.</param>
		public void SetBackAction(Action action) {

            onBack = action;
        }

		/// <summary>
		/// 戻るボタン.
		/// </summary>
		public void OnBack() {

			if(null != onBack) {
				onBack();
			}
		}
    }
}
