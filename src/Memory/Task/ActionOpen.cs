/*
 * Opens the chosen scenario. If the scenario has pages, it shows them in the story viewer and ends
 * the action when the viewer's callback runs. Otherwise it saves the part and chapter ids in the
 * static fields, sets up the menu manager for an epilogue from the scenario's sheet name and loads
 * another scene by name.
 */
namespace Memory.Task {
	using Nordatro;
	using Menu;
	using Story;

	public class ActionOpen : MemoryActionTask {
		private bool opend;

		protected override string info {
			get {
				return "Open";
			}
		}

		protected override void OnExecute() {
			opend = true;
			var scenarioId = MemoryManager.State.ScenarioId;
			var userScenario = MemoryManager.Data.FindUserScenario(scenarioId);
			if (userScenario.scenario.has_pages) {
				StoryManager.Show(userScenario.scenario.id, () => {
					opend = false;
				}, null);
				// Clearing the id right away lets another scenario be picked after the viewer
				// closes.
				MemoryManager.State.ScenarioId = 0;
			}
			else {
				SceneFront.TryShowLoading(true, true);
				// These static ids let the standby action restore the same part and chapter on
				// return.
				MemoryData.PartId = MemoryManager.State.PartId;
				MemoryData.ChapterId = MemoryManager.State.ChapterId;
				// ScenarioData set
				MenuManager.scenarioType = ScenarioType.Epilogue;
				MenuManager.prologueId = null;
				MenuManager.epilogueId = userScenario.scenario.sheet_name;
				UnityEngine.SceneManagement.SceneManager.LoadScene("Utage");
			}
		}

		protected override void OnUpdate() {
			if (!opend) {
				EndAction();
			}
		}
	}
}
