/*
 * Dialog for using an item on a weapon, with two modes. Confirm mode shows the current value and
 * the cap of the stat the item raises and lets the player step a counter. It reports that count
 * through an int callback, or -1 on cancel. Result mode shows before and after values with a
 * single confirm button. OnClose fires whichever callback is set and sets IsClose, and Update
 * hides the object once Hide has finished with IsClose set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Item.UI {
	public class ItemConsume : MonoBehaviour {
		[SerializeField] Animator animator;
		[SerializeField] Image girlIcon;
		[SerializeField] Text message;
		[SerializeField] Image itemIcon;
		[SerializeField] Image typeLabel;
		[SerializeField] Text quantityText;
		[SerializeField] Text beforeText;
		[SerializeField] Text afterText;
		[SerializeField] Text countText;
		[SerializeField] GameObject itemFlame;
		[SerializeField, Space(10)] Sprite levelSprite;
		[SerializeField] Sprite breakSprite;
		[SerializeField] Sprite artsSprite;
		[SerializeField, Space(10)] Global.UI.ButtonEvent plusButton;
		[SerializeField] Global.UI.ButtonEvent minusButton;
		[SerializeField] Global.UI.ButtonEvent cancelButton;
		[SerializeField] Global.UI.ButtonEvent submitButton;
		[SerializeField] Global.UI.ButtonEvent confirmButton;
		[SerializeField] Material grayscale;

		/// <summary>
		/// current and maximum hold the weapon stat and its cap, counter holds the amount picked,
		/// and quantity holds how many of that item the player owns.
		/// </summary>
		int current;
		int maximum;
		int counter;
		int quantity;
		
		Action<int> onSubmit;
		Action onConfirm;
		
		void Update() {
			var info = animator.GetCurrentAnimatorStateInfo(0);
			if (1f <= info.normalizedTime
				&& info.IsName("Hide")
				&& animator.GetBool("IsClose")) {
				SetActive(false);
			}
		}
		
		public void SetActive(bool value) {
			gameObject.SetActive(value);

			if (value) {
				// Replaying Show and clearing IsClose makes a reopened dialog animate in, so
				// Update does not hide it again straight away.
				animator.Play("Show");
				animator.SetBool("IsClose", false);
			}
		}
		
		public void Show(Model.UserWeapon uWeapon, Model.UserItem uItem, Action<int> close) {
			SetActive(true);
			onSubmit = close;
			
			itemFlame.SetActive(true);
			cancelButton.SetActive(true);
			submitButton.SetActive(true);
			confirmButton.SetActive(false);
			
			girlIcon.sprite = ItemManager.Asset.GirlIcon();
			itemIcon.sprite = AssetLoad.ItemIcon.GetIcon(uItem.item_id);
			message.text = string.Format("{0}に\n{1}を\n使いますか？", uWeapon.TryGetWeapon().name, uItem.item.name);
			quantityText.text = uItem.quantity.ToString();
			
			// The three checks are independent; if more than one matches, the last match decides
			// the values and the label.
			if (uItem.item.IsLevelUp()) {
				current = uWeapon.level;
				maximum = uWeapon.max_level;
				typeLabel.sprite = levelSprite;
			}
			if (uItem.item.IsLimitBreak()) {
				current = uWeapon.mature;
				maximum = uWeapon.max_mature;
				typeLabel.sprite = breakSprite;
			}
			if (uItem.item.IsArtsLevelUp()) {
				current = uWeapon.weapon_arts_level;
				maximum = uWeapon.max_weapon_arts_level;
				typeLabel.sprite = artsSprite;
			}
			
			typeLabel.SetNativeSize();
			quantity = uItem.quantity;
			counter = 0;
			Refresh();
		}
		
		public void Show(Model.UserWeapon beforeWeapon, Model.UserWeapon afterWeapon, Model.UserItem uItem, int quantity, Action close) {
			SetActive(true);
			onConfirm = close;

			itemFlame.SetActive(false);
			cancelButton.SetActive(false);
			submitButton.SetActive(false);
			confirmButton.SetActive(true);
			
			var weapon = afterWeapon.TryGetWeapon();
			
			girlIcon.sprite = ItemManager.Asset.GirlIcon();
			message.text = string.Format("{0}に\n{1}×{2}\nを使いました！", weapon.name, uItem.item.name, quantity);

			if (uItem.item.IsLevelUp()) {
				beforeText.text = beforeWeapon.level.ToString();
				afterText.text = afterWeapon.level.ToString();
				typeLabel.sprite = levelSprite;
			}
			if (uItem.item.IsLimitBreak()) {
				beforeText.text = beforeWeapon.mature.ToString();
				afterText.text = afterWeapon.mature.ToString();
				typeLabel.sprite = breakSprite;
			}
			if (uItem.item.IsArtsLevelUp()) {
				beforeText.text = beforeWeapon.weapon_arts_level.ToString();
				afterText.text = afterWeapon.weapon_arts_level.ToString();
				typeLabel.sprite = artsSprite;
			}
			
			typeLabel.SetNativeSize();
		}

		/// <summary>
		/// Minus is blocked when nothing has been added. Plus is blocked at the stat cap or once
		/// every owned item is counted. Submit is blocked while the counter is zero.
		/// </summary>
		void Refresh() {
			var after = current + counter;
			
			countText.text = counter.ToString();
			beforeText.text = current.ToString();
			afterText.text = after.ToString();
			
			var taboo = current == after;
			minusButton.SetTaboo(taboo);
			minusButton.SetMaterial(taboo ? grayscale : null);
			
			taboo = maximum == after || quantity == counter;
			plusButton.SetTaboo(taboo);
			plusButton.SetMaterial(taboo ? grayscale : null);
			
			taboo = counter == 0;
			submitButton.SetTaboo(taboo);
			submitButton.SetMaterial(taboo ? grayscale : null);
		}
		
		void AddCount(int value) {
			// The upper bound is the smaller of the room left below the cap and the owned count.
			// For example, current 8, maximum 10 and quantity 5 give a bound of 2, so repeated
			// plus presses stop at 2.
			var max = Mathf.Min(maximum - current, quantity);
			counter = Mathf.Clamp(counter + value, 0, max);
		}

		public void OnPlus() {
			AddCount(1);
			Refresh();
		}
		
		public void OnMinus() {
			AddCount(-1);
			Refresh();
		}
		
		public void OnClose(bool value) {
			if (onSubmit != null) {
				// Cancel reports -1, so the weapon task's ConfirmClose clears the weapon choice.
				onSubmit(value ? counter : -1);
				onSubmit = null;
			}
			
			if (onConfirm != null) {
				onConfirm();
				onConfirm = null;
			}
			
			animator.SetBool("IsClose", true);
		}
	}
}
