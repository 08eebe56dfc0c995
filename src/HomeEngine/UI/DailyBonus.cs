/*
 * Lays out the daily login bonus sheet. It places one DailyItem per reward day already reached,
 * marks today's reward as pending and earlier ones as received, and offers white-mask fades. A
 * caller plays a state with a Play method and then polls the matching Complete property. IsClose
 * is only a flag that OnClose raises for the caller to read.
 */
namespace HomeEngine.UI {
	using DG.Tweening;
	using Nordatro;
	using Model;
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;

	public class DailyBonus : MonoBehaviour {
		[SerializeField] private GameObject bonusFlame = null;
		[SerializeField] private GameObject background = null;
		[SerializeField] private Transform iconParent = null;
		[SerializeField] private Animator animator = null;
		[SerializeField] private RawImage uiSheet = null;
		[SerializeField] private Image whiteMask = null;
		[SerializeField] private List<DailyItem> items = null;

		public bool IsClose { get; set; }
		public IList<DailyItem> Items { get { return items; } }
		public bool CompleteShowAnimation { get { return AnimationCompleteState("Show"); } }
		public bool CompletePopAnimation { get { return AnimationCompleteState("Pop"); } }
		public bool CompleteHideAnimation { get { return AnimationCompleteState("Hide"); } }
		public bool CompleteCloseAnimation { get { return AnimationCompleteState("Close"); } }

		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}

		public void SetSheet(UnityEngine.Material mat) {
			uiSheet.material = mat;
			uiSheet.texture = mat.GetLuminanceTex();
			uiSheet.SetNativeSize();
		}

		/// <summary>
		/// Items are reused in list order, and contents later than day are skipped without taking a
		/// slot, so index counts only shown rewards.
		/// </summary>
		public void Setup(int day, LoginBonusCampaignContent[] contents) {
			Clear();
			if (contents.IsNullOrEmpty()) {
				return;
			}
			int index = 0;
			DailyItem focusItem = null;
			foreach (LoginBonusCampaignContent item in contents) {
				if (day < item.day) {
					continue;
				}
				// With more shown rewards than items, items[0] is cloned, so the list must hold at
				// least one item. For example, with 2 items the third shown reward clones
				// items[0], which lands at index 2.
				if (items.Count <= index) {
					GameObject copy = GameObject.Instantiate(items[0].gameObject);
					items.Add(copy.GetComponent<DailyItem>());
					items[index].SetParent(iconParent);
				}
				items[index].SetActive(true);
				items[index].SetPosition((float)item.x, (float)item.y);
				if (day == item.day) {
					// 本日の報酬
					items[index].Received(false);
					focusItem = items[index];
				} else {
					// 受取済み
					items[index].Received(true);
				}
				index++;
			}
			// Only the content whose day equals day gets the effect; if several share that day,
			// the last one wins.
			if (focusItem != null) {
				focusItem.Effect.SetEffect();
			}
		}

		public void EnableBackground(bool value) {
			background.SetActive(value);
		}

		public void EnableSheet(bool value) {
			bonusFlame.SetActive(value);
		}

		/// <summary>
		/// Starts from transparent white so the fade always runs from alpha 0 to 1.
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

		public void PlayShow() {
			animator.Play("Show");
		}

		public void PlayPop() {
			animator.Play("Pop");
		}

		public void PlayHide() {
			animator.Play("Hide");
		}

		public void PlayClose() {
			animator.Play("Close");
		}

		/// <summary>
		/// Needs normalizedTime strictly above 1, and gives false while the animator is inactive or
		/// disabled.
		/// </summary>
		private bool AnimationCompleteState(string name) {
			if (animator.isActiveAndEnabled) {
				AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
				return info.IsName(name) && 1.0f < info.normalizedTime;
			}
			return false;
		}

		/// <summary>
		/// Covers every item, including clones that Setup added.
		/// </summary>
		public void Clear() {
			foreach (DailyItem item in items) {
				item.SetActive(false);
				item.Effect.ClearEffect();
			}
		}
	}
}
