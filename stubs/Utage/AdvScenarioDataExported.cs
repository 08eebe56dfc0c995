// Replacement for the Utage plug-in: AdvScenarioDataExported, the asset that holds the scenarios exported from the scenario sheets.
using System.Collections.Generic;
using UnityEngine;

namespace Utage
{
	public class AdvScenarioDataExported : ScriptableObject
	{
		// The sheets by name; each scenario sheet runs its SendMessage commands in order.
		public List<AdvScenarioSheet> sheets = new List<AdvScenarioSheet>();

		public AdvScenarioSheet Find(string sheetName)
		{
			foreach (AdvScenarioSheet s in sheets) if (s.name == sheetName) return s;
			return null;
		}
	}

	[System.Serializable]
	public class AdvScenarioSheet
	{
		public string name;
		public List<AdvCommandSendMessage> commands = new List<AdvCommandSendMessage>();
	}
}
