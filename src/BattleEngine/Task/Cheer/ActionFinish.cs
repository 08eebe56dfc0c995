/*
 * Finishes a cheer run: OnExecute calls FinishAttackers on the cheer list, then OnUpdate waits
 * until the help entry reports IsWait, clears the entry and ends the action.
 */
using UnityEngine;
using UnityEngine.UI;
using Model;

namespace BattleEngine.Task.Cheer
{
    /// <summary>
    /// チアリング - 終了
    /// </summary>
    public class ActionFinish : CheerActionTask
    {
        public ActionFinish()
        {
        }

        protected override void OnExecute()
        {
            state.CheerList.FinishAttackers();
        }

        protected override void OnUpdate()
        {
            // ヘルプ表示が無い
            if (BattleManager.UI.Root.Battle.Help.Entry.IsWait)
            {
                BattleManager.UI.Root.Battle.Help.Entry.Clear();
                EndAction();
            }
        }
    }
}
