/*
 * Holds static menu state for the current user, quest and scenario; prologueId and epilogueId
 * return their stored value only while scenarioType matches, otherwise null.
 */
using UnityEngine;

namespace Menu{
	public static class MenuManager {

		public static int userId;
		public static int questId;
		public static ScenarioType scenarioType;

		private static string _prologueId;
		public static string prologueId {
			get { return (scenarioType == ScenarioType.Prologue) ? _prologueId : null; }
			set { _prologueId = value; }
		}

		private static string _epilogueId;
		public static string epilogueId {
			get { return (scenarioType == ScenarioType.Epilogue) ? _epilogueId : null; }
			set { _epilogueId = value; }
		}
	}

}
