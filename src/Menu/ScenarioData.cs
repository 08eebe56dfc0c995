/*
 * Maps scenario sheet names to quest names in a process-wide table that is loaded once from model
 * scenarios. Instances only hold a sheet id and a quest name.
 */
using System.Collections.Generic;

namespace Menu
{
    public class ScenarioData
    {
        private string sheetId;

        private string questName;

        public ScenarioData(string sheetId, string questName)
        {
            this.sheetId = sheetId;
            this.questName = questName;
        }
        
        private static Dictionary<string, string> questNameList = new Dictionary<string, string>();

        public static string GetQuestName(string sheetName)
        {
            // An unknown sheet name yields an empty string rather than throwing.
            if (questNameList.ContainsKey(sheetName))
            {
                return questNameList[sheetName];
            }

            return string.Empty;
        }

        public static void LoadScenarios(Model.Scenario[] scenarios)
        {
            // Once any entry exists, later loads are skipped, and a repeated sheet name keeps the
            // last name.
            if (questNameList.Count != 0)
            {
                return;
            }

            foreach (var scenario in scenarios)
            {
                var sheetName = scenario.sheet_name;
                var name = scenario.name;

                questNameList[sheetName] = name;
            }
        }
    }
}
