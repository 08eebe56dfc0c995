/*
 * Shows the home banners in a reusing scroll and hides itself after its close animation. Close
 * only sets the animator flag, and Update later deactivates the object and runs the callback given
 * to Show.
 */
namespace HomeEngine.UI {
	using Nordatro;
	using System;
	using UnityEngine;
	using UnityEngine.UI;

	public class Billboard : MonoBehaviour {
		[SerializeField] private Animator animator = null;
		[SerializeField] private ReuseScroll reuseScroll = null;

		private AnimatorStateInfo info;
		private Action onClose = null;

		private void Update() {
			info = animator.GetCurrentAnimatorStateInfo(0);
			if (info.IsName("Hide") && 1.0f <= info.normalizedTime) {
				SetActive(false);
				if (onClose != null) {
					onClose.Invoke();
					// Cleared so the callback runs once per Show and not again if the finished
					// Hide state is seen later.
					onClose = null;
				}
			}
		}

		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}

		public void Show(Action close) {
			onClose = close;

			reuseScroll.InitPanel();
			// Sizes the scroll to the banner count, starting at index 0, and then gives each row
			// the scroll view.
			reuseScroll.Setup(HomeScene.State.Data.Banners.Length, 0);
			foreach (RectTransform rect in reuseScroll.ListItems) {
				ListBanner banner = rect.GetComponent<ListBanner>();
				banner.SetScrollView(reuseScroll.ScrollView);
			}
		}

		public void Close() {
			animator.SetBool("IsClose", true);
		}
	}
}
