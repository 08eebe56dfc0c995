/*
 * One-button result popup for photo purchases, photo warnings, trades and errors. The Show methods
 * activate it and set its texts, and OnButton sets the animator's IsClose flag. Update waits for
 * the Hide state to complete, then deactivates the popup and calls onClose once.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ShopEngine.UI
{
	public class PopupSuccess : MonoBehaviour
	{
		[SerializeField]
		private GameObject receiver;
		[SerializeField]
		private Animator animator;
		[SerializeField]
		private Text titleText;
		[SerializeField]
		private Text messageText;
		[Multiline(3)]
		[SerializeField]
		private string photoConfirmText;
		[Multiline(3)]
		[SerializeField]
		private string photoWarningText;
		[Multiline(3)]
		[SerializeField]
		private string tradeConfirmText;
		private AnimatorStateInfo info;

		/// <summary>
		/// Cleared after it is called, so it fires once per assignment.
		/// </summary>
		public System.Action onClose { private get; set; }

		private void Update()
		{
			info = animator.GetCurrentAnimatorStateInfo(0);
			if (info.IsName("Hide") && 1f <= info.normalizedTime)
			{
				receiver.SetActive(false);
				SetActive(false);
				OnClose();
			}
		}

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		public void ShowPhoto(string title, string weaponName)
		{
			receiver.SetActive(true);
			SetActive(true);
			titleText.text = title;
			messageText.text = string.Format(photoConfirmText, weaponName);
		}

		public void ShowPhotoWarning(string title, string weaponName, int quantity)
		{
			receiver.SetActive(true);
			SetActive(true);
			titleText.text = title;
			// photoWarningText takes {0} for the weapon name and {1} for the quantity.
			messageText.text = string.Format(photoWarningText, weaponName, quantity);
		}

		public void ShowTrade(string title, ShopItem item)
		{
			receiver.SetActive(true);
			SetActive(true);
			titleText.text = title;
			messageText.text = string.Format(tradeConfirmText, item.ItemName);
		}

		public void ShowError(string title, string message)
		{
			receiver.SetActive(true);
			SetActive(true);
			titleText.text = title;
			// The message is used as given, unlike the other Show methods, which format a
			// serialized template.
			messageText.text = message;
		}

		public void OnButton()
		{
			animator.SetBool("IsClose", true);
		}

		private void OnClose()
		{
			if (onClose != null)
			{
				onClose();
				onClose = null;
			}
		}
	}
}
