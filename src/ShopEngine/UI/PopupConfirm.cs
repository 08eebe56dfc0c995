/*
 * Yes/no confirmation popup for photo purchases and item trades. A Show method activates the popup
 * and fills its texts, and OnButton records the answer and sets the animator's IsClose flag.
 * Update then waits for the Hide state to finish, deactivates the popup and passes the answer once
 * to onClose.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ShopEngine.UI
{
	public class PopupConfirm : MonoBehaviour
	{
		[SerializeField]
		private GameObject receiver;
		[SerializeField]
		private GameObject submitButton;
		[SerializeField]
		private GameObject cancelButton;
		[SerializeField]
		private Animator animator;
		[SerializeField]
		private Text titleText;
		[SerializeField]
		private Text messageText;
		[SerializeField]
		private Text tradeQuantity;
		[SerializeField]
		private Image tradeItem;
		[Multiline(3)]
		[SerializeField]
		private string photoConfirmText;
		[Multiline(3)]
		[SerializeField]
		private string tradeConfirmText;

		private AnimatorStateInfo info;
		private bool yes;

		/// <summary>
		/// One-shot: it is cleared after it runs, so it has to be set again for each showing.
		/// </summary>
		public System.Action<bool> onClose { private get; set; }

		private void Update()
		{
			info = animator.GetCurrentAnimatorStateInfo(0);
			// A normalizedTime of 1 or more means the Hide clip has played through once.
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

		public void ShowPhoto(string title, string weaponName, int itemId, string itemName, int quantity)
		{
			receiver.SetActive(true);
			SetActive(true);
			titleText.text = title;
			// photoConfirmText may use {0} for the weapon name, {1} for the item name and {2} for
			// the quantity; any higher index makes string.Format throw.
			messageText.text = string.Format(photoConfirmText, weaponName, itemName, quantity);
			tradeQuantity.text = quantity.ToString();
			tradeItem.sprite = AssetLoad.ItemIcon.GetIcon(itemId);
			tradeItem.SetNativeSize();
		}

		public void ShowTrade(string title, ShopItem item)
		{
			receiver.SetActive(true);
			SetActive(true);
			titleText.text = title;
			messageText.text = string.Format(tradeConfirmText, item.ItemName, item.TradeItemName, item.TradeQuantity);
			tradeQuantity.text = item.TradeQuantity.ToString();
			tradeItem.sprite = AssetLoad.ItemIcon.GetIcon(item.TradeItemId);
			tradeItem.SetNativeSize();
		}

		public void OnButton(bool value)
		{
			yes = value;
			animator.SetBool("IsClose", true);
		}

		private void OnClose()
		{
			if (onClose != null)
			{
				onClose(yes);
				onClose = null;
			}
		}
	}
}
