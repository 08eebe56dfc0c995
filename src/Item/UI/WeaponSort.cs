/*
 * Hosts the weapon sort menu, like the item sort panel but with rank selection turned off. Opening
 * passes the current WeaponSort and a close callback. MenuClose saves a chosen order and reverse
 * flag to GameData, stores the sort, rebuilds the weapon list, and then starts the hide animation.
 * Update deactivates the object when the Hide state has finished.
 */
using UnityEngine;

using Nordatro;
using Nordatro.Sort.UI;

namespace Item.UI {
	/// <summary>
	/// 武器並び替え.
	/// </summary>
	public class WeaponSort : MonoBehaviour {
		
		[SerializeField]
		private WeaponMenu menu;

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
					ItemManager.Data.WeaponSort
				);
				// Runs after Setup, so rank selection is turned off each time the menu opens.
				menu.EnableRankSelect(false);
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

		public void MenuClose(Nordatro.Sort.WeaponSort sort) {

            if (!animator.GetBool("IsHide")) {

                if (null != sort) {

					GameData.ItemOrder = sort.order.ToString();
					GameData.ItemSortIsReverse = sort.reverse;

                    ItemManager.Data.WeaponSort = sort;

                    ItemManager.UI.WeaponList.Setup();
                }

                animator.SetBool("IsHide", true);
            }
		}
	}
}
