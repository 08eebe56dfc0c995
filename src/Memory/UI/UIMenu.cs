/*
 * Top menu that holds the path label and handles back. From the part list, back sends the home
 * event; from the chapter list it clears the part id, and from the scenario list it clears the
 * chapter id.
 */
namespace Memory.UI {
	using Nordatro;
	using UnityEngine;
	using UnityEngine.UI;

	public class UIMenu : MonoBehaviour {
		[SerializeField]
		private Text pathName;

		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}

		public void SetPathName(string name) {
			pathName.text = name;
		}

		public void OnBack() {
			if (MemoryManager.State.IsPart) {
				SceneManager.TrySendEvent(SceneSendKey.Home);
			}
			if (MemoryManager.State.IsChapter) {
				MemoryManager.State.PartId = 0;
			}
			if (MemoryManager.State.IsScenario) {
				MemoryManager.State.ChapterId = 0;
			}
		}
	}
}
