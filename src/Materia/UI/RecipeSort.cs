/*
 * Panel around the recipe sort menu. Show stores the caller's callback and sets up the menu, and
 * MenuClose passes the menu's result to that callback once and starts the hide animation. Update
 * deactivates the panel after the Hide state completes. The result may be null, which
 * RecipeList.SortClose treats as no change.
 */
using UnityEngine;
using System;

namespace Materia.UI {
	public class RecipeSort : MonoBehaviour {
		[SerializeField] Nordatro.Sort.UI.RecipeMenu menu;
		[SerializeField] Animator animator;
		AnimatorStateInfo info;
		Action<Nordatro.Sort.RecipeSort> onClose;

		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}
		public void Show(Nordatro.Sort.RecipeSort sort, Action<Nordatro.Sort.RecipeSort> close) {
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
		public void MenuClose(Nordatro.Sort.RecipeSort sort) {
			if (!animator.GetBool("IsHide")) {
				if (onClose != null) {
					onClose(sort);
				}
				animator.SetBool("IsHide", true);
			}
		}
	}
}
