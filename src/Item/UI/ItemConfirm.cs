/*
 * Message dialog with an optional item icon. Show activates it and stores one close callback.
 * OnClose runs that callback at most once and starts the close animation, and Update deactivates
 * the object once the Hide animation state has played to its end.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UI = Global.UI;

namespace Item.UI {
	public class ItemConfirm : MonoBehaviour {
		[SerializeField] Animator animator;
		[SerializeField] Image itemIcon;
		[SerializeField] Text header;
		[SerializeField] Text message;
		
		Action onConfirm;
		
		void Update() {
			var info = animator.GetCurrentAnimatorStateInfo(0);
			if (info.IsName("Hide")
				&& 1f <= info.normalizedTime) {
				SetActive(false);
			}
		}
		
		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}

		public void Show(string body, Action close = null) {
			Show(string.Empty, body, 0, close);
		}
		
		public void Show(string title, string body, int itemId, Action close) {
			SetActive(true);
			onConfirm = close;
			
			// An item id of zero or less, which the short Show overload passes, hides the icon.
			if (0 < itemId) {
				itemIcon.gameObject.SetActive(true);
				itemIcon.sprite = AssetLoad.ItemIcon.GetIcon(itemId);
			} else {
				itemIcon.gameObject.SetActive(false);
			}
			
			header.text = title;
			message.text = body;
		}
		
		public void OnClose() {
			if (onConfirm != null) {
				onConfirm();
				onConfirm = null;
			}
			
			animator.SetBool("IsClose", true);
		}
	}
}
