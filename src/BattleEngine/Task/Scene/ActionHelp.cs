/*
 * A scene action that copies isHelp into the cheer state's IsEnable and ends at once; cheer tasks
 * treat false as a request to stop.
 */
using UnityEngine;

namespace BattleEngine.Task.Scene
{
    /// <summary>
    /// シーン - 常設ヘルプ状態
    /// </summary>
    public class ActionHelp : BattleActionTask
    {
        public bool isHelp = false;

        public ActionHelp()
        {
        }

        protected override string info
        {
            get
            {
                return "Help [" + ( isHelp ? "Start" : "End") + "]";
            }
        }

        protected override void OnExecute()
        {
            BattleManager.CheerState.IsEnable = isHelp;
            EndAction();
        }
    }
}
