/*
 * The notices window, and content filler for its list scroll. Each notice becomes an image row
 * (type 0) when it has an image URL, and a text row (type 1) otherwise, built from the prefab at
 * that index. Close sets the animator flag, and Update deactivates the window and runs the close
 * callback once Hide ends.
 */
namespace HomeEngine.UI {
	using Nordatro;
	using System;
	using UnityEngine;

	public class Information : MonoBehaviour, IContentFiller {
		public static bool Displayable = false;
		[SerializeField] private Animator animator = null;
		[SerializeField] private ListScrollRect scrollRect = null;
		[SerializeField] private GameObject[] items = null;

		private Action onClose = null;
		private AnimatorStateInfo info;
		private bool refresh = false;

		private void Awake() {
			foreach (GameObject item in items) {
				item.SetActive(false);
			}
		}

		private void Update() {
			// Requests from RefreshList are applied here, at most once per frame.
			if (refresh) {
				scrollRect.RefreshContent();
				refresh = false;
			}
			info = animator.GetCurrentAnimatorStateInfo(0);
			if (info.IsName("Hide") && 1.0f <= info.normalizedTime) {
				SetActive(false);
				if (onClose != null) {
					onClose.Invoke();
					onClose = null;
				}
			}
		}

		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}

		public void Show(Action close) {
			SetActive(true);
			Displayable = false;
			onClose = close;
			scrollRect.RefreshContent();
			// Scrolls back to the top each time the window opens.
			scrollRect.content.anchoredPosition = Vector2.zero;
		}

		public void RefreshList() {
			refresh = true;
		}

		public void Close() {
			animator.SetBool("IsClose", true);
		}

		public GameObject GetListItem(int index, int itemType, GameObject obj) {
			if (obj == null) {
				// A null obj means no recycled row was given, so a new one is made from the prefab
				// for itemType.
				obj = GameObject.Instantiate(items[itemType]);
			}
			Model.Information info = HomeScene.State.Data.Informations[index];
			InfoInterface view = obj.GetComponent<InfoInterface>();
			view.Setup(info);
			return obj;
		}

		public int GetItemCount() {
			return HomeScene.State.Data.Informations.Length;
		}

		public int GetItemType(int index) {
			Model.Information info = HomeScene.State.Data.Informations[index];
			return string.IsNullOrEmpty(info.image_url) ? 1 : 0;
		}
	}
}
