/*
 * Shows one bonus group card. The extension methods map the group's status string to flags. Setup
 * loads the numbered sprites, hides the card behind a black mask when it is unopened, prepares the
 * soul get animation and fills its fixed day slots. The remaining methods let ActionSpecialBonus
 * start, poll and clean up the animations of the group and its days.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Nordatro;
using Menu;
using Model;

namespace HomeEngine.UI {
	public static class DailyLoginBonusGroupExtension {

		public static bool IsOpened(this DailyLoginBonusGroup group) {
			// Any status other than not_yet counts as opened.
			return "not_yet" != group.status;
		}

		public static bool IsReceived(this DailyLoginBonusGroup group) {
			// Unlike the day mapping, in_time also counts as received here; only get triggers an
			// animation.
			return "get" == group.status || "received" == group.status || "in_time" == group.status;
		}

		public static bool IsGet(this DailyLoginBonusGroup group) {
			return "get" == group.status;
		}
	}

    public class BonusItem : MonoBehaviour {

		[SerializeField]
		Image baseFlame;
		[SerializeField]
		Image bonusImage;
		[SerializeField]
		Image bonusLabel;
		[SerializeField]
		Image scheduleFlame;
		[SerializeField]
		Image scheduleLabel;
		[SerializeField]
		Image blackMask;
		[SerializeField]
		Animator bonusGetAnim;
		[SerializeField]
		BonusDayItem[] dayItems;
		bool isGetAnimation;

		public BonusDayItem[] DayItems {
			get { return dayItems; }
		}

		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}

		public void Setup(int number, DailyLoginBonusGroup group) {
			var asset = HomeScene.State.Asset;
			// number is 1-based as passed by BonusCanvas.Setup; for example, slot 0 loads
			// bg_sp_bonus_1.
			baseFlame.sprite = asset.BonusParts("bg_sp_bonus_" + number);
			bonusLabel.sprite = asset.BonusParts("text_sp_bonus_" + number);
			scheduleFlame.sprite = asset.BonusParts("frame_sp_bonus_schedule");
			scheduleLabel.sprite = asset.BonusParts("text_sp_bonus_schedule_" + number);
			blackMask.sprite = asset.BonusParts("mask_sp_bonus");

			// isLocked is also passed to each day, so days under the black mask are not greyed a
			// second time.
			var isLocked = !group.IsOpened();
			blackMask.gameObject.SetActive(isLocked);

			isGetAnimation = false;
			// Received groups show the lit character and prepare the get stamp; all others get the
			// off variant.
			if (group.IsReceived()) {
				bonusImage.sprite = asset.BonusParts("chara_sp_bonus_" + number);
				var anim = bonusGetAnim.GetComponent<Image>();
				anim.sprite = asset.BonusParts("icon_sp_bonus_get_soul");
				anim.SetNativeSize();
				// A new get spawns its effect and waits for PlayGetAnimation; an earlier receipt
				// jumps to the end of Show.
				if (group.IsGet()) {
					isGetAnimation = true;
					bonusGetAnim.GetComponent<BonusGet>().SetEffect();
				} else {
					bonusGetAnim.Play("Show", 0, 1f);
				}
			}
			else {
				bonusImage.sprite = asset.BonusParts("chara_sp_bonus_off_" + number);
			}
			bonusImage.SetNativeSize();
			bonusLabel.SetNativeSize();
			scheduleFlame.SetNativeSize();
			scheduleLabel.SetNativeSize();

			for (int i = 0; i < dayItems.Length; i++) {
				// Slots beyond the day count are hidden, and days beyond the slot count are
				// dropped.
				if (i < group.daily_login_bonuses.Length) {
					dayItems[i].SetActive(true);
					dayItems[i].Setup(group.daily_login_bonuses[i], isLocked);
				}
				else {
					dayItems[i].SetActive(false);
				}
			}
		}

		public void ClearBonusGet()
		{
			var effect = bonusGetAnim.GetComponent<BonusGet>();
			if (effect != null) {
				effect.ClearEffect();
			}
			// Hidden day slots are cleared as well, because the loop covers every slot.
			foreach (var dayItem in dayItems) {
				dayItem.ClearBonusGet();
			}
		}

		public bool PlayGetAnimation()
		{
			if (isGetAnimation) {
				bonusGetAnim.Play("Show");
			}
			return isGetAnimation;
		}

		public bool IsGetAnimation()
		{
			if (isGetAnimation) {
				var state = bonusGetAnim.GetCurrentAnimatorStateInfo(0);
				return state.IsName("Show") && state.normalizedTime < 1f;
			}
			return false;
		}
	}
}
