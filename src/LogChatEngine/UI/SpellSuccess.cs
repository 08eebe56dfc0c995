/*
 * Shows a spell reward popup with a title, a flare effect, the item sprite and a text naming the
 * item. It calls back after its Hide animation completes.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace LogChatEngine.UI
{
	public class SpellSuccess : MonoBehaviour
	{
		[SerializeField] Animator animator;
		[SerializeField] RawImage uiTitle;
		[SerializeField] RawImage uiEffect;
		[SerializeField] Image uiContent;
		[SerializeField] Text uiText;

		AnimatorStateInfo info;
		Action onClose;
		
		void Update()
		{
			info = animator.GetCurrentAnimatorStateInfo(0);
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
			// The animator is checked after the object is activated. Restarting at Show with
			// IsClose cleared lets the popup open again after an earlier close.
			if(value && animator.isActiveAndEnabled) {
				animator.Play("Show");
				animator.SetBool("IsClose", false);
			}
		}

		//------------------------

		public void Show(Model.ReceivedSerialReward item, AssetLoad.ContentSprite content, Action onClose)
		{
			SetActive(true);

			this.onClose = onClose;
			uiTitle.texture = ChatManager.Asset.SpellTitleSuccess;
			uiTitle.SetNativeSize();
			uiEffect.texture = ChatManager.Asset.SpellEffectFlare;
			uiEffect.SetNativeSize();
			uiContent.sprite = content.Sprite;
			uiContent.SetNativeSize();
			// Builds the display text with the item name placed between brackets.
			uiText.text = "「" + item.name + "」を\n手に入れました";
		}

		//------------------------

		public void OnClose()
		{
			if(animator.isActiveAndEnabled) {
				animator.SetBool("IsClose", true);
			}
		}
	}
}
