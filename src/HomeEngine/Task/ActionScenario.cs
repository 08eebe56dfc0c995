/*
 * A load step that, when MyData names a scenario sheet, sets MenuManager up for an epilogue. It
 * starts loading the Utage scene with activation held back until the home scene is enabled. With
 * no sheet name it ends at once; otherwise it never calls EndAction.
 */
using Menu;
using Model;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using System.Collections;
using UnityEngine;

namespace HomeEngine.Task
{
    public class ActionScenario : HomeLoadTask
    {
        IEnumerator scenario;

        protected override string info
        {
            get { return "Scenario"; }
        }

        protected override void OnExecute()
        {
            scenario = Scenario();
            scenario.MoveNext();
        }

        protected override void OnUpdate()
        {
            if(scenario != null && !scenario.MoveNext()) {
                scenario = null;
            }
        }

        IEnumerator Scenario()
        {
            var mydata = HomeScene.State.Data.MyData;
            if(string.IsNullOrEmpty(mydata.scenario_sheet_name)) {
                // This runs during the first MoveNext in OnExecute, so the action ends in the
                // frame it starts.
                EndAction();
                yield break;
            }

            MenuManager.questId = 1;
            MenuManager.scenarioType = ScenarioType.Epilogue;
            MenuManager.prologueId = null;
            MenuManager.epilogueId = mydata.scenario_sheet_name;

            var async = Application.LoadLevelAsync("Utage");
            // Holding activation keeps Utage from taking over until the home scene has finished
            // loading and is enabled.
            async.allowSceneActivation = false;

            HomeScene.Instance.LoadFinish();
            while(!HomeScene.Instance.IsEnable) {
                yield return null;
            }
            async.allowSceneActivation = true;
        }
    }
}
