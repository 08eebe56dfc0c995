/*
 * Root of the memory screen UI that gives access to the menu and the three list panels. SetActive
 * switches the separate UI camera and this canvas object together so both show or hide at once.
 */
namespace Memory.UI {
	using Nordatro;
	using UnityEngine;
	using UnityEngine.UI;

	public class UICanvas : MonoBehaviour {
		[SerializeField]
		private GameObject uiCamera;

		[SerializeField]
		private UIMenu uiMenu;
		[SerializeField]
		private UIPart uiPart;
		[SerializeField]
		private UIChapter uiChapter;
		[SerializeField]
		private UIScenario uiScenario;

		public UIMenu Menu {
			get {
				return uiMenu;
			}
		}

		public UIPart Part {
			get {
				return uiPart;
			}
		}

		public UIChapter Chapter {
			get {
				return uiChapter;
			}
		}

		public UIScenario Scenario {
			get {
				return uiScenario;
			}
		}

		/// <summary>
		/// The camera is its own object, so it has to be switched along with the canvas.
		/// </summary>
		public void SetActive(bool value) {
			uiCamera.SetActive(value);
			gameObject.SetActive(value);
		}
	}
}
