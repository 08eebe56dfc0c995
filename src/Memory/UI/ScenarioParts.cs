/*
 * One reusable row in the scenario list, built like the chapter row. UpdateItem picks the indexed
 * entry from the sorted scenarios and shows its name and its prefix, which is hidden when empty.
 * Selecting writes the scenario id only while none is pending; the open action then reads it.
 */
namespace Memory.UI {
	using Nordatro;
	using Model;
	using UnityEngine;
	using UnityEngine.UI;

	public class ScenarioParts : MonoBehaviour, IReuseItem {
		[SerializeField]
		private Text prefix;
		[SerializeField]
		private Text title;

		private int scenarioId;

		public void UpdateItem(int count) {
			Setup(MemoryManager.Data.SortScenarios[count]);
		}

		public void Setup(UserScenario userScenario) {
			scenarioId = userScenario.scenario_id;
			if (string.IsNullOrEmpty(userScenario.scenario.name_prefix)) {
				prefix.gameObject.SetActive(false);
			}
			else {
				prefix.gameObject.SetActive(true);
				prefix.text = userScenario.scenario.name_prefix;
			}
			title.text = userScenario.scenario.name;
		}

		public void ScenarioSelect() {
			if (MemoryManager.State.ScenarioId == 0) {
				MemoryManager.State.ScenarioId = scenarioId;
			}
		}
	}
}
