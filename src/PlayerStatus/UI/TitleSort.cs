/*
 * Hosts the sort menu. Activating it hooks MenuClose and loads the stored sort. MenuClose stores a
 * non-null result and rebuilds the title list, then sets IsHide. Update deactivates the object
 * once the Hide animation finishes.
 */
using UnityEngine;
using Manager = PlayerStatus.Manager;

namespace PlayerStatus.UI {
	public class TitleSort : MonoBehaviour {
		[SerializeField]
		private Nordatro.Sort.UI.TitleMenu menu;
		[SerializeField]
		private Animator animator;

		private AnimatorStateInfo info;

		public void SetActive (bool value) {
			gameObject.SetActive (value);
			if (value) {
				menu.onClose = MenuClose;
				menu.Setup (Manager.Data.TitleSort);
			}
		}

		private void Update () {
			if (animator.isActiveAndEnabled && animator.GetBool ("IsHide")) {
				info = animator.GetCurrentAnimatorStateInfo (0);
				if (info.IsName ("Hide") && 1f <= info.normalizedTime) {
					SetActive (false);
				}
			}
		}

		public void MenuClose (Nordatro.Sort.TitleSort sort) {
			// While IsHide is already set, a second close during the animation is ignored.
			if (!animator.GetBool ("IsHide")) {
				if (sort != null) {
					Manager.Data.TitleSort = sort;
					Manager.Status.TitleSelect.Setup ();
				}
				animator.SetBool ("IsHide", true);
			}
		}
	}
}
