/*
 * A setup step that loads saved battle data into keepData and succeeds only when data was found,
 * so the graph can branch on its presence.
 */
using BattleEngine;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;

namespace HomeEngine.Task
{
    public class ActionLoadKeepData : HomeSetupTask
    {
        protected override string info
        {
            get { return "LoadKeepData"; }
        }

        protected override void OnExecute()
        {
            keepData = KeepData.Load();
            EndAction(keepData != null);
        }
    }
}
