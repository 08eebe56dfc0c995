/*
 * Weapon sort panel. SetActive(true) wires the menu and loads it with the current sort from
 * MateriaManager.Data. When the menu closes with a choice, the panel stores the sort, persists its
 * order and rebuilds the weapon list. Either way it starts the hide animation, and Update then
 * deactivates it.
 */
using UnityEngine;
using Nordatro.Sort.UI;

namespace Materia.UI {
	public class WeaponSort : MonoBehaviour {
		[SerializeField] WeaponMenu menu;
		[SerializeField] Animator animator;
		AnimatorStateInfo info;

		public void SetActive(bool value) {
			gameObject.SetActive(value);
			if (value) {
				menu.onClose = MenuClose;
				menu.Setup(MateriaManager.Data.WeaponSort);
			}
		}
		void Update() {
			if (animator.isActiveAndEnabled && animator.GetBool("IsHide")) {
				info = animator.GetCurrentAnimatorStateInfo(0);
				if (info.IsName("Hide") && 1 <= info.normalizedTime) {
					// SetActive(false) skips the menu setup, which runs only when showing.
					SetActive(false);
				}
			}
		}

		public void MenuClose(Nordatro.Sort.WeaponSort sort) {
			if (!animator.GetBool("IsHide")) {
				if (sort != null) {
					MateriaManager.Data.WeaponSort = sort;
					Nordatro.GameData.MateriaWeaponSort = sort.order;
					MateriaManager.UI.WeaponList.Setup();
				}
				animator.SetBool("IsHide", true);
			}
		}
	}
}
