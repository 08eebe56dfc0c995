/*
 * A setup step that shows the loading screen and submits the kept battle data. The completion
 * callback clears the stored data and the recovery point, then sets a flag. The next OnUpdate
 * drops the keepData reference and ends the action.
 */
using BattleEngine;
using Nordatro;
using Model;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;

namespace HomeEngine.Task
{
    public class ActionBattleSubmit : HomeSetupTask
    {
        bool isSubmit;

        protected override string info
        {
            get { return "BattleSubmit"; }
        }

        protected override void OnExecute()
        {
            // Resetting the flag matters when the task instance runs again: a true left from an
            // earlier run would end the action before the new submit completes.
            isSubmit = false;
            SceneFront.TryShowLoading(true, true);
            keepData.Submit(() => {
                KeepData.Clear();
                RecoveryPoint.Delete();
                isSubmit = true;
            });
        }

        protected override void OnUpdate()
        {
            if(isSubmit) {
                keepData = null;
                EndAction();
            }
        }
    }
}
