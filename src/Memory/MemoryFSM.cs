/*
 * Wraps a state machine owner so callers can test which named state is current and read or write
 * the selected part, chapter and scenario ids kept on its blackboard. The state names compared
 * here must match the graph's state names exactly, and an id of 0 means nothing is selected.
 */
namespace Memory {
	using System;
	using NodeCanvas.Framework;
	using NodeCanvas.StateMachines;
	using UnityEngine;

	[Serializable]
	public class MemoryFSM {
		[SerializeField]
		private FSMOwner owner;

		public bool IsStandby {
			get {
				return owner.currentStateName == "Standby";
			}
		}

		public bool IsPart {
			get {
				return owner.currentStateName == "Part";
			}
		}

		public bool IsChapter {
			get {
				return owner.currentStateName == "Chapter";
			}
		}

		public bool IsScenario {
			get {
				return owner.currentStateName == "Scenario";
			}
		}

		/// <summary>
		/// The list rows set this to pick a part, and the back button resets it to 0.
		/// </summary>
		public int PartId {
			get {
				return owner.blackboard.GetValue<int>("part_id");
			}
			set {
				owner.blackboard.SetValue("part_id", value);
			}
		}

		public int ChapterId {
			get {
				return owner.blackboard.GetValue<int>("chapter_id");
			}
			set {
				owner.blackboard.SetValue("chapter_id", value);
			}
		}

		public int ScenarioId {
			get {
				return owner.blackboard.GetValue<int>("scenario_id");
			}
			set {
				owner.blackboard.SetValue("scenario_id", value);
			}
		}

		/// <summary>
		/// Resets all three ids so the next visit starts with nothing selected.
		/// </summary>
		public void Clear() {
			PartId = 0;
			ChapterId = 0;
			ScenarioId = 0;
		}
	}
}
