/*
 * Shows a spell error popup with a title and a message, and calls back once its Hide animation has
 * finished.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace LogChatEngine.UI
{
	public class SpellFailure : MonoBehaviour
	{
		[SerializeField] Animator animator;
		[SerializeField] RawImage uiTitle;
		[SerializeField] Text uiText;

		AnimatorStateInfo info;
		Action onClose;
		
		void Update()
		{
			info = animator.GetCurrentAnimatorStateInfo(0);
			// When Hide has finished, the object is deactivated and the callback runs once. The
			// callback is cleared before the call, so a callback that calls Show again keeps its
			// new callback.
			if(info.IsName("Hide") && 1f <= info.normalizedTime) {
				SetActive(false);
				if(onClose != null) {
					var action = onClose;
					onClose = null;
					action();
				}
			}
		}

		//------------------------

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		//------------------------

		public void Show(string message, Action onClose)
		{
			SetActive(true);
			this.onClose = onClose;
			uiTitle.texture = ChatManager.Asset.SpellTitleError;
			uiTitle.SetNativeSize();
			uiText.text = message;
		}

		//------------------------

		public void OnClose()
		{
			if(animator.isActiveAndEnabled) {
				// This only sets IsClose; closing completes in Update.
				animator.SetBool("IsClose", true);
			}
		}
	}
}
