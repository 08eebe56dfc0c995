/*
 * The special login bonus sheet. Setup fills one BonusItem per bonus group, numbered from 1, and
 * hides the rest. SetTexture writes the luminance and chrominance textures into the parts
 * material. The white mask fades work like those of the daily bonus sheet.
 */
namespace HomeEngine.UI {
	using DG.Tweening;
	using Model;
	using UnityEngine;
	using UnityEngine.UI;

	public class SpecialBonus : MonoBehaviour {
		[SerializeField] private GameObject bonusFlame = null;
		[SerializeField] private GameObject background = null;
		[SerializeField] private UnityEngine.Material partsMaterial = null;
		[SerializeField] private Animator animator = null;
		[SerializeField] private Image flameImage = null;
		[SerializeField] private Image titleImage = null;
		[SerializeField] private Image whiteMask = null;
		[SerializeField] private BonusItem[] bonusItems = null;

		public BonusItem[] BonusItems { get { return bonusItems; } }
		public bool IsClose { get; set; }

		public void SetTexture(Texture luminance, Texture chrominance) {
			partsMaterial.SetTexture("_TexY", luminance);
			partsMaterial.SetTexture("_TexCgACo", chrominance);
		}

		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}

		public void ShowBonus(bool value) {
			bonusFlame.SetActive(value);
			background.SetActive(value);
		}

		public void Setup(DailyLoginBonusGroupList bonusData) {
			DailyLoginBonusGroup[] groups = bonusData.daily_login_bonus_groups;
			HomeAsset asset = HomeScene.State.Asset;
			flameImage.sprite = asset.BonusParts("bg_special_bonus_mini");
			titleImage.sprite = asset.BonusParts("title_special_bonus");
			titleImage.SetNativeSize();

			// Extra groups beyond the item count are dropped. For example, 3 items and 2 groups
			// give items numbered 1 and 2, with the third hidden.
			for (int i = 0; i < bonusItems.Length; i++) {
				if (i < groups.Length) {
					bonusItems[i].SetActive(true);
					bonusItems[i].Setup(i + 1, groups[i]);
				} else {
					bonusItems[i].SetActive(false);
				}
			}
		}

		/// <summary>
		/// Resets to transparent white so the fade always runs from alpha 0.
		/// </summary>
		public Tween ShowWhiteMask(float time, float delay = 0.0f) {
			Color clear = Color.white;
			clear.a = 0.0f;
			whiteMask.color = clear;
			whiteMask.gameObject.SetActive(true);

			Tweener tween = whiteMask.DOFade(1.0f, time);
			if (0.0f < delay) {
				tween.SetDelay(delay);
			}
			return tween;
		}

		/// <summary>
		/// The mask object is deactivated when the fade completes.
		/// </summary>
		public Tween HideWhiteMask(float time, float delay = 0.0f) {
			Tweener tween = whiteMask.DOFade(0.0f, time);
			tween.OnComplete(() => whiteMask.gameObject.SetActive(false));
			if (0.0f < delay) {
				tween.SetDelay(delay);
			}
			return tween;
		}

		public void OnClose() {
			IsClose = true;
		}

		public void PlayCloseAnimation() {
			animator.Play("Hide");
		}

		/// <summary>
		/// False both before Hide starts and after it ends, so it suits only waiting on a Hide
		/// already started.
		/// </summary>
		public bool IsCloseAnimation() {
			AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
			return info.IsName("Hide") && info.normalizedTime < 1.0f;
		}
	}
}
