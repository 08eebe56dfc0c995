/*
 * Reusable dialog with two modes: a yes/no question that reports the choice through an
 * Action<bool>, or a notice with one OK button that calls a plain Action. Each Show overload
 * clears the other mode's callback, so Close invokes only the callback given to the last Show.
 * Closing sets the IsClose animator flag, and Update deactivates the object after the Hide state
 * ends.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Nordatro;
using Model;

namespace Materia.UI {
	public class PopupMessage : MonoBehaviour {
		[SerializeField] Animator animator;

		[SerializeField] Text titleText;
		[SerializeField] Text messageText;
		[SerializeField] GameObject yesButton;
		[SerializeField] GameObject noButton;
		[SerializeField] GameObject okButton;

		Action<bool> selectAction;
		Action submitAction;
		AnimatorStateInfo info;

		void Update() {
			info = animator.GetCurrentAnimatorStateInfo(0);
			if (info.IsName("Hide") && 1 <= info.normalizedTime) {
				SetActive(false);
			}
		}

		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}
		public void Show(string title, string message, Action<bool> onClose) {
			SetActive(true);
			selectAction = onClose;
			submitAction = null;

			titleText.text = title;
			messageText.text = message;
			yesButton.SetActive(true);
			noButton.SetActive(true);
			okButton.SetActive(false);
		}
		public void Show(string title, string message, Action onClose) {
			SetActive(true);
			submitAction = onClose;
			selectAction = null;

			titleText.text = title;
			messageText.text = message;
			yesButton.SetActive(false);
			noButton.SetActive(false);
			okButton.SetActive(true);
		}
		public void Close(bool yes) {
			// IsClose makes the callback run once even on repeated clicks; in the OK-only mode the
			// yes argument is ignored.
			if (!animator.GetBool("IsClose")) {
				animator.SetBool("IsClose", true);
				if (selectAction != null) {
					selectAction(yes);
				}
				if (submitAction != null) {
					submitAction();
				}
			}
		}
	}
}
