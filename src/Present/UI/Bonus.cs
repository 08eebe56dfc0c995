/*
 * Popup that shows the received bonus items one at a time. Show stores the items and fills the
 * first one. After each Hide animation finishes, Update fills the next item and restarts Show;
 * after the last item, it deactivates the popup and calls onClose.
 */
using System;
using Nordatro;
using UnityEngine;
using UnityEngine.UI;
using Sound = Nordatro.Sound;

namespace Present.UI
{
	public class Bonus : MonoBehaviour
	{
		/// <summary>
		/// Filled with the item name first, then the quantity.
		/// </summary>
		const string TextFormat = "「{0}×{1}」を\n手に入れました";
		[SerializeField] Animator animator;
		[SerializeField] RawImage effect;
		[SerializeField] Image itemIcon;
		[SerializeField] Text itemText;

		Model.ItemQuantity[] items;
		Action onClose;

		AnimatorStateInfo info;
		int index = 0;

		void Update()
		{
			info = animator.GetCurrentAnimatorStateInfo(0);
			if (info.IsName("Hide") && 1f <= info.normalizedTime)
			{
				// With three items, index 0 is shown first, then 1 and 2. When index is 2, 3 is
				// not below 3, so the popup closes.
				if (index + 1 < items.Length)
				{
					index++;
					Setup(items[index]);
					animator.SetBool("IsClose", false);
					animator.Play("Show", 0, 0f);
				}
				else
				{
					SetActive(false);
					if (onClose != null)
					{
						onClose();
						onClose = null;
					}
				}
			}
		}

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void Show(Model.ItemQuantity[] items, Action onClose)
		{
			this.items = items;
			this.onClose = onClose;
			index = 0;
			// An empty array leaves the popup inactive.
			if (0 < items.Length)
			{
				SetActive(true);
				Setup(items[index]);
			}
		}

		void Setup(Model.ItemQuantity item)
		{
			SoundController.PlaySE(Sound.SE.LevelUp);
			effect.texture = PresentManager.Asset.EffectFlare;
			effect.SetNativeSize();

			itemIcon.sprite = AssetLoad.ItemIcon.GetIcon(item.item_id);
			itemIcon.SetNativeSize();

			itemText.text = string.Format(TextFormat, item.item_name, item.quantity);
		}

		// 外部から呼ぶ
		public void Close()
		{
			animator.SetBool("IsClose", true);
		}
	}
}
