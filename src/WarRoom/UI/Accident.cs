/*
 * Shows a message dialog and runs a callback once its "Hide" animation has finished. Show sets the
 * text and callback, Close starts the hide animation, and Update polls the animator to deactivate
 * the dialog and fire the callback.
 */
namespace WarRoom.UI
{
	using UnityEngine;
	using UnityEngine.UI;
	using System;

	public class Accident : MonoBehaviour
	{
		[SerializeField] Animator animator;
		[SerializeField] Text message;

		Action onClose;
		AnimatorStateInfo info;


		void Update()
		{
			info = animator.GetCurrentAnimatorStateInfo(0);
			// Checks layer 0 each frame and acts once the Hide state has played through fully.
			if(info.IsName("Hide"))
			{
				if(1.0f <= info.normalizedTime)
				{
					SetActive(false);
					if(onClose != null)
					{
						var action = onClose;
						// Clears the callback before calling it, so a Show made inside the
						// callback keeps its new callback.
						onClose = null;
						action();
					}
				}
			}
		}


		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void Show(string text, Action onClose)
		{
			SetActive(true);

			this.onClose = onClose;

			message.text = text;
		}

		public void Close()
		{
			animator.SetBool("IsClose",true);
		}
	}
}
