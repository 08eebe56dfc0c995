/*
 * Modal text input used by the name and comment tasks. Setup sets the character limit, the
 * prefilled text, the optional message lines and whether empty text is allowed, and keeps the
 * onClose callback. Close starts the IsClose animation. Update then waits for the Hide state to
 * reach normalizedTime 1, deactivates the input and calls onClose once with the final text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Global;
using Global.UI;

namespace PlayerStatus.UI {
	public class TextInput : MonoBehaviour {
		[SerializeField]
		private GameObject receiver;
		[SerializeField]
		private Animator animator;
		[SerializeField]
		private UIInput formInput;
		[SerializeField]
		private Text messageText1;
		[SerializeField]
		private Text messageText2;
		[SerializeField]
		private Text formText;
		[SerializeField]
		private ButtonEvent buttonEvent;
		[SerializeField]
		private Material grayscale;

		private AnimatorStateInfo info;
		private bool empty;
		private Action<string> onClose;

		private void Update () {
			info = animator.GetCurrentAnimatorStateInfo (0);
			if (info.IsName ("Hide") && 1f <= info.normalizedTime) {
				SetActive (false);
				// The callback is cleared after the call so it fires only once per Setup.
				if (onClose != null) {
					onClose (formText.text);
					onClose = null;
				}
			}
		}

		public void SetActive (bool value) {
			receiver.SetActive (value);
			gameObject.SetActive (value);
			if (value) {
				animator.SetBool ("IsClose", false);
			}
		}

		public void Setup (string text, string message1, string message2, int limit, bool empty, Action<string> onClose) {
			this.empty = empty;
			this.onClose = onClose;
			formInput.characterLimit = limit;
			SetText (text);
			if (string.IsNullOrEmpty (message1)) {
				messageText1.gameObject.SetActive (false);
			}
			else {
				messageText1.gameObject.SetActive (true);
				messageText1.text = message1;
			}
			if (string.IsNullOrEmpty (message2)) {
				messageText2.gameObject.SetActive (false);
			}
			else {
				messageText2.gameObject.SetActive (true);
				messageText2.text = message2;
			}
		}

		public void OnChange () {
			// Newlines are stripped, so pasted two-line text is joined into one line.
			SetText (formInput.value.Replace ("\n", string.Empty));
		}

		private void SetText (string text) {
			formInput.value = text;
			formText.text = text;
			// The button is blocked only when empty text is disallowed and the text is null or
			// empty. In that case it also gets the grayscale material.
			var taboo = !empty && string.IsNullOrEmpty (text);
			buttonEvent.SetTaboo (taboo);
			buttonEvent.SetMaterial (!taboo ? null : grayscale);
		}

		public void Close () {
			animator.SetBool ("IsClose", true);
		}
	}
}
