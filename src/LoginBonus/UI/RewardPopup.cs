/*
 * Reward popup for the received login bonus. Show fills one row per currency and stores a
 * callback, Close sets IsClose, and Update calls back once the Hide animation has finished.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace LoginBonus.UI
{
	public class RewardPopup : MonoBehaviour
	{
		[SerializeField] Animator animator;
		[SerializeField] Image diamondLabel, emeraldLabel, medalLabel, rubyLabel;
		[SerializeField] Text diamondValue, emeraldValue, medalValue, rubyValue;

		Action onClose;
		AnimatorStateInfo info;
		
		void Update()
		{
			info = animator.GetCurrentAnimatorStateInfo(0);
			// The callback is cleared before it runs, so it fires once per close.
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

		public void Show(Model.LoginBonus bonus, Action onClose)
		{
			SetActive(true);

			this.onClose = onClose;
			var asset = LoginBonusManager.Asset;
			// A row is shown only for an amount above zero. For example, diamond 0 and ruby 50
			// show just the ruby row, with "50". The label sprites come from the atlas, so
			// LoadParts must have completed.
			if(0 < bonus.diamond) {
				diamondLabel.gameObject.SetActive(true);
				diamondLabel.sprite = asset.GetSprite("label_present_diamond");
				diamondValue.text = bonus.diamond.ToString();
			} else {
				diamondLabel.gameObject.SetActive(false);
			}
			if(0 < bonus.emerald) {
				emeraldLabel.gameObject.SetActive(true);
				emeraldLabel.sprite = asset.GetSprite("label_present_emerald");
				emeraldValue.text = bonus.emerald.ToString();
			} else {
				emeraldLabel.gameObject.SetActive(false);
			}
			if(0 < bonus.medal) {
				medalLabel.gameObject.SetActive(true);
				medalLabel.sprite = asset.GetSprite("label_present_medal");
				medalValue.text = bonus.medal.ToString();
			} else {
				medalLabel.gameObject.SetActive(false);
			}
			if(0 < bonus.ruby) {
				rubyLabel.gameObject.SetActive(true);
				rubyLabel.sprite = asset.GetSprite("label_present_ruby");
				rubyValue.text = bonus.ruby.ToString();
			} else {
				rubyLabel.gameObject.SetActive(false);
			}
		}

		//------------------------

		public void Close()
		{
			// Completion of the close is detected in Update.
			animator.SetBool("IsClose", true);
		}
	}
}
