/*
 * Shows the result of receiving gifts in one of two layouts, then hides itself and runs a
 * callback. The short Show passes no gift and gives the bulk layout with the received count.
 * Passing a gift gives the single-item layout with its icon, message, name and quantity. Error
 * text appears only when the result carries a message. Close only sets the animator flag; Update
 * deactivates the popup once the Hide state has played through and fires the callback once.
 */
using System;
using Nordatro;
using UnityEngine;
using UnityEngine.UI;

namespace Nordatro
{
	public class GiftConfirm : MonoBehaviour
	{
		[SerializeField] Animator animator;
		[SerializeField] TouchReceiver receiver;
		[SerializeField] Image itemImage;
		[SerializeField] Text topText;
		[SerializeField] Text bottomText;
		[SerializeField] Text itemName;
		[SerializeField] Text itemQuantity;
		[SerializeField] Text giftQuantity;
		[SerializeField] Text errorText;
		[SerializeField] GameObject giftLayout;
		[SerializeField] GameObject countLayout;

		Action onClose;

		AnimatorStateInfo info;

		void Update()
		{
			info = animator.GetCurrentAnimatorStateInfo(0);
			if (info.IsName("Hide") && 1f <= info.normalizedTime)
			{
				receiver.SetActive(false);
				SetActive(false);
				if (onClose != null)
				{
					// Cleared before the call so that a callback which reopens the popup keeps its
					// new callback.
					var callback = onClose;
					onClose = null;
					callback();
				}
			}
		}

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void Show(Model.ReceiveGiftResult result, Action onClose)
		{
			Show(result, null, null, onClose);
		}

		public void Show(Model.ReceiveGiftResult result, Model.UserGift gift, Sprite icon, Action onClose)
		{
			receiver.SetActive(true);

			SetActive(true);
			this.onClose = onClose;

			if (gift == null)
			{
				topText.gameObject.SetActive(true);
				bottomText.gameObject.SetActive(true);
				giftLayout.SetActive(false);
				countLayout.SetActive(true);
				topText.text = "プレゼントを";
				bottomText.text = "まとめて受け取った！";
				giftQuantity.text = result.received_count.ToString();
			}
			else
			{
				topText.gameObject.SetActive(true);
				bottomText.gameObject.SetActive(false);
				giftLayout.SetActive(true);
				countLayout.SetActive(false);
				itemImage.sprite = icon;
				topText.text = gift.message;
				itemName.text = gift.name;
				itemQuantity.text = result.quantity.ToString();
			}

			// Hidden explicitly on an empty message so that error text from an earlier showing
			// does not linger.
			if (string.IsNullOrEmpty(result.error_message))
			{
				errorText.gameObject.SetActive(false);
			}
			else
			{
				errorText.gameObject.SetActive(true);
				errorText.text = result.error_message;
			}
		}

		// 外部から呼ぶ
		public void Close()
		{
			animator.SetBool("IsClose", true);
		}
	}
}
