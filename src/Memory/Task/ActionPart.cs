/*
 * Shows the top-level part list. It turns on the canvas and menu, sets the menu path to a fixed
 * label, hides the chapter and scenario lists and fills the part list from the sorted parts.
 */
namespace Memory.Task {
	public class ActionPart : MemoryActionTask {
		protected override string info {
			get {
				return "Part";
			}
		}

		protected override void OnExecute() {
			MemoryManager.UI.SetActive(true);
			MemoryManager.UI.Menu.SetActive(true);
			MemoryManager.UI.Menu.SetPathName("ストーリー");
			MemoryManager.UI.Chapter.SetActive(false);
			MemoryManager.UI.Scenario.SetActive(false);
			MemoryManager.UI.Part.SetActive(true);
			MemoryManager.UI.Part.Setup();
		}
	}
}
