/*
 * One reward icon on the daily bonus sheet. The icons array holds the not-received sprite at index
 * 0 and the received sprite at index 1.
 */
namespace HomeEngine.UI {
	using UnityEngine;
	using UnityEngine.UI;

	public class DailyItem : MonoBehaviour {
		[SerializeField] private Animator animator = null;
		[SerializeField] private RectTransform uiRect = null;
		[SerializeField] private BonusGet effect = null;
		[SerializeField] private Image iconImage = null;
		[SerializeField] private Sprite[] icons = null;

		public BonusGet Effect { get { return effect; } }

		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}

		/// <summary>
		/// Anchors go to the bottom-left corner, so SetPosition coordinates count from the parent's
		/// lower-left.
		/// </summary>
		public void SetParent(Transform parent) {
			uiRect.SetParent(parent);
			uiRect.localScale = Vector3.one;
			uiRect.anchoredPosition3D = Vector3.zero;
			uiRect.anchorMax = Vector2.zero;
			uiRect.anchorMin = Vector2.zero;
		}

		public void SetPosition(float x, float y) {
			uiRect.anchoredPosition = new Vector2(x, y);
		}

		public void Received(bool value) {
			if (value) {
				iconImage.sprite = icons[1];
				// Jumps to the end of Show, so a received item appears in its final state without
				// playing.
				animator.Play("Show", 0, 1.0f);
			} else {
				iconImage.sprite = icons[0];
			}
			iconImage.SetNativeSize();
		}

		/// <summary>
		/// Starts Show only from the Hide state, so repeated calls don't restart it.
		/// </summary>
		public void PlayGetAnimation() {
			if (animator.isActiveAndEnabled) {
				if (animator.GetCurrentAnimatorStateInfo(0).IsName("Hide")) {
					animator.Play("Show");
				}
			}
		}

		public bool IsGetAnimation() {
			if (animator.isActiveAndEnabled) {
				AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
				return info.IsName("Show") && info.normalizedTime < 1.0f;
			}
			return false;
		}
	}
}
