/*
 * Chat tab whose sprites array holds, by index, the selected button, unselected button, selected
 * label, unselected label and locked button images, so it needs at least five entries. Select
 * swaps these images; Lock blocks input and, only for the Guild tab, shows the locked sprite and
 * hides the label. SwitchType selects this tab's chat type and asks for a reload when the tab was
 * already selected.
 */
namespace LogChatEngine.UI
{
	using Global.UI;
	using Nordatro;
	using System;
	using UnityEngine;
	using UnityEngine.UI;

	public class TabButton : MonoBehaviour
	{
		[SerializeField]
		private ButtonEvent button;
		[SerializeField]
		private Image buttonImage;
		[SerializeField]
		private Image labelImage;
		[SerializeField]
		private Sprite[] sprites;
		[SerializeField, Space(10f)]
		private ChatType type;
		private bool isSelect;
		public ChatType Type
		{
			get
			{
				return this.type;
			}
		}

		public void Lock(bool value)
		{
			this.button.SetTaboo(value);
			if (this.type == ChatType.Guild)
			{
				if (value)
				{
					this.buttonImage.sprite = this.sprites[4];
					this.labelImage.enabled = false;
				}
				else
				{
					this.buttonImage.sprite = ((!this.isSelect) ? this.sprites[1] : this.sprites[0]);
					this.labelImage.enabled = true;
				}
				this.buttonImage.SetNativeSize();
			}
		}

		public void Select(bool value)
		{
			this.isSelect = value;
			this.buttonImage.sprite = ((!value) ? this.sprites[1] : this.sprites[0]);
			this.buttonImage.SetNativeSize();
			this.labelImage.sprite = ((!value) ? this.sprites[3] : this.sprites[2]);
			this.labelImage.SetNativeSize();
		}

		public void SwitchType()
		{
			ChatManager.SetType(this.type);
			if (this.isSelect && SingletonMonoBehaviour<ChatManager>.Instance.CurrentReload())
			{
				ChatManager.UI.SetLoading(this.type, true);
			}
		}
	}
}
