/*
 * Wraps the materia sort menu in a panel that hands the chosen sort to a caller-supplied callback
 * and then hides itself through its animator. Show sets both the caller's callback and the menu's
 * close hook before the menu is set up, so it must run before the menu can close the panel.
 */
using UnityEngine;
using System;
using Model;
using Materia.Task;

namespace Materia.UI {
	public class MateriaSort : MonoBehaviour {
		[SerializeField] Nordatro.Sort.UI.MateriaMenu menu;
		[SerializeField] Animator animator;
		AnimatorStateInfo info;

		Action<Nordatro.Sort.MateriaSort> onClose;

		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}
		public void Show(Nordatro.Sort.MateriaSort sort, Action<Nordatro.Sort.MateriaSort> close) {
			onClose = close;
			SetActive(true);
			menu.onClose = MenuClose;
			menu.Setup(sort);
		}
		void Update() {
			if (animator.isActiveAndEnabled && animator.GetBool("IsHide")) {
				info = animator.GetCurrentAnimatorStateInfo(0);
				if (info.IsName("Hide") && 1 <= info.normalizedTime) {
					SetActive(false);
				}
			}
		}
		public void MenuClose(Nordatro.Sort.MateriaSort sort) {
			// The IsHide check makes the callback fire at most once per hide, and close calls made
			// while hiding are ignored.
			if (!animator.GetBool("IsHide")) {
				if (onClose != null) {
					onClose(sort);
				}
				animator.SetBool("IsHide", true);
			}
		}
	}
}
