/*
 * Scenario list panel: Setup resets the scroll view and sizes it to the sorted scenarios, starting
 * at index 0.
 */
namespace Memory.UI {
	using Nordatro;
	using UnityEngine;

	public class UIScenario : MonoBehaviour {
		[SerializeField]
		private ReuseScroll reuseScroll;

		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}

		public void Setup() {
			reuseScroll.InitPanel();
			reuseScroll.Setup(MemoryManager.Data.SortScenarios.Length, 0);
		}
	}
}
