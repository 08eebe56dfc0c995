/*
 * Part list panel: Setup resets the scroll view and sizes it to the sorted parts, starting at
 * index 0.
 */
namespace Memory.UI {
	using Nordatro;
	using UnityEngine;

	public class UIPart : MonoBehaviour {
		[SerializeField]
		private ReuseScroll reuseScroll;

		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}

		public void Setup() {
			reuseScroll.InitPanel();
			reuseScroll.Setup(MemoryManager.Data.SortParts.Length, 0);
		}
	}
}
