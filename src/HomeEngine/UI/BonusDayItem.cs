/*
 * Shows one day of a login bonus group. The extension methods turn the server status string into
 * opened, received and get flags. Setup uses those flags to pick the icon and tint, and prepares
 * either a pending get animation or an already finished stamp. PlayGetAnimation and IsGetAnimation
 * let the task start that animation and poll it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Nordatro;
using Menu;
using Model;

namespace HomeEngine.UI {
	public static class DailyLoginBonusExtension {

		public static bool IsOpened(this DailyLoginBonus bonus) {
			// not_yet is opened only, received is received only, and get is both plus IsGet; any
			// other string matches none of them.
			return "not_yet" == bonus.status || "get" == bonus.status;
		}

		public static bool IsReceived(this DailyLoginBonus bonus) {
			return "received" == bonus.status || "get" == bonus.status;
		}

		public static bool IsGet(this DailyLoginBonus bonus) {
			return "get" == bonus.status;
		}
	}

    public class BonusDayItem : MonoBehaviour {

		[SerializeField]
		Animator getAnim;
		[SerializeField]
		Image itemIcon;
		[SerializeField]
		Text dayText;
		bool isGetAnimation;

		public void SetActive(bool value) {
			// The get stamp is switched explicitly along with this object.
			getAnim.gameObject.SetActive(value);
			gameObject.SetActive(value);
		}

		public void Setup(DailyLoginBonus bonus, bool isFlameMask) {
			var asset = HomeScene.State.Asset;
			itemIcon.sprite = asset.BonusParts("item_" + bonus.texture_id);	// テクスチャIDは（たぶん）かぶらないのでグループ内のセットにしてる
			itemIcon.SetNativeSize();
			var anim = getAnim.GetComponent<Image>();
			anim.sprite = asset.BonusParts("icon_sp_bonus_get");
			anim.SetNativeSize();
			dayText.text = bonus.date;

			// Days turn grey only when they are unopened and their group is not locked; a locked
			// group's black mask already darkens them.
			if (bonus.IsOpened() || isFlameMask) {
				itemIcon.color = Color.white;
				dayText.color = Color.white;
			}
			else {
				itemIcon.color = Color.gray;
				dayText.color = Color.gray;
			}

			isGetAnimation = false;
			// A newly received day spawns its effect and waits for PlayGetAnimation, while an
			// earlier one jumps to the end of Show (normalized time 1) so its stamp appears
			// static.
			if (bonus.IsReceived()) {
				if (bonus.IsGet()) {
					isGetAnimation = true;
					getAnim.GetComponent<BonusGet>().SetEffect();
				} else {
					getAnim.Play("Show", 0, 1f);
				}
			}
		}

		public bool PlayGetAnimation()
		{
			if (isGetAnimation) {
				getAnim.Play("Show");
			}
			return isGetAnimation;
		}

		public bool IsGetAnimation()
		{
			// Days without a pending get always report finished, so the task's wait loop counts
			// only new gets.
			if (isGetAnimation) {
				var state = getAnim.GetCurrentAnimatorStateInfo(0);
				return state.IsName("Show") && state.normalizedTime < 1f;
			}
			return false;
		}

		public void ClearBonusGet()
		{
			var effect = getAnim.GetComponent<BonusGet>();
			if (effect != null)
			{
				effect.ClearEffect();
			}
		}
	}
}
