/*
 * Hosts the item sort menu and closes it through its Animator. Opening hands the menu the current
 * sort and a close callback. MenuClose stores a chosen sort, rebuilds the item list, and then sets
 * IsHide. Update deactivates the object once the Hide state has played to its end.
 */
using UnityEngine;

using Nordatro.Sort.UI;

namespace Item.UI {
	/// <summary>
	/// 道具並び替え.
	/// </summary>
	public class ItemSort : MonoBehaviour {

		[SerializeField]
		private ItemMenu menu;

		[SerializeField]
		private Animator animator;

        private AnimatorStateInfo info;

		/// <summary>
		/// Sets the active.
		/// </summary>
		/// <param name="value">If set to <c>true</c> value.</param>
		public void SetActive(bool value) {

			gameObject.SetActive(value);

			if (value) {
				menu.onClose = MenuClose;
				menu.Setup(
					ItemManager.Data.ItemSort
				);
			}
		}

        void Update() {

            if (animator.isActiveAndEnabled && animator.GetBool("IsHide")) {
                
                info = animator.GetCurrentAnimatorStateInfo(0);
                
                if (info.IsName("Hide") && 1.0f <= info.normalizedTime) {
                    SetActive(false);
                }
            }
        }

		public void MenuClose(Nordatro.Sort.ItemSort sort) {

            // Repeat closes are ignored while the hide animation runs. A null sort means cancel
            // and keeps the current settings.
            if (!animator.GetBool("IsHide")) {

                if (null != sort) {

                    ItemManager.Data.ItemSort = sort;

                    ItemManager.UI.ItemList.Setup();
                }

                animator.SetBool("IsHide", true);
            }
		}
	}
}
