/*
 * Holds the scenario list fetched for the memory screens and derives the sorted parts, chapters
 * and scenarios that list views index into. SetScenarioData must run before any Select or Find
 * call, since those read the stored data. SelectPart and SelectChapter each rebuild one sorted
 * array. The static ids outlive the instance and carry a selection across a scene change.
 */
namespace Memory {
	using System;
	using System.Linq;
	using Model;

	public class MemoryData {
		/// <summary>
		/// Static so the value survives this instance; it is set before leaving for another scene
		/// and read back by the standby action.
		/// </summary>
		public static int PartId;
		public static int ChapterId;

		private UserScenarioData scenarioData;

		/// <summary>
		/// True when a part id is waiting to be restored: a PartId of 3 gives true, 0 gives false.
		/// </summary>
		public static bool ReturnScene {
			get {
				return 0 < PartId;
			}
		}

		public UserPart[] SortParts { get; private set; }

		public UserChapter[] SortChapters { get; private set; }

		public UserScenario[] SortScenarios { get; private set; }

		public void SetScenarioData(UserScenarioData data) {
			scenarioData = data;
			SortParts = data.user_parts.OrderBy(d => d.part.sequence).ToArray();
		}

		public UserPart FindUserPart(int id) {
			return Array.Find(scenarioData.user_parts, d => d.part_id == id);
		}

		public void SelectPart(int partId) {
			// Chapters are filtered to the given part, then ordered by their sequence.
			var chapters = scenarioData.user_chapters.Where(d => d.chapter.part_id == partId);
			SortChapters = chapters.OrderBy(d => d.chapter.sequence).ToArray();
		}

		public UserChapter FindUserChapter(int id) {
			return Array.Find(scenarioData.user_chapters, d => d.chapter_id == id);
		}

		public void SelectChapter(int chapterId) {
			var scenarios = scenarioData.user_scenarios.Where(d => d.scenario.chapter_id == chapterId);
			// Scenarios are ordered by scenario id, not by a sequence field.
			SortScenarios = scenarios.OrderBy(d => d.scenario.id).ToArray();
		}

		public UserScenario FindUserScenario(int id) {
			return Array.Find(scenarioData.user_scenarios, d => d.scenario_id == id);
		}

		public void Clear() {
			scenarioData = null;
			SortParts = null;
			SortChapters = null;
			SortScenarios = null;
		}
	}
}
