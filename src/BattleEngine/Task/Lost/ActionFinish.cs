/*
 * Looks for the next lost player after LostIndex. If it finds one it stores the index and ends
 * with failure; otherwise it ends with success, and it hides the cutscene either way. For players
 * [lost, kept, lost] at index 0 it moves to 2 and fails; at index 2 it succeeds.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleEngine.Task.Lost
{
    /// <summary>
    /// 武器ロストエフェクトの終了
    /// </summary>
    public class ActionFinish : LostActionTask
    {
        protected override void OnExecute()
        {
            bool isMore = false;
            List<ResultPlayer> players = BattleManager.Data.Result.Players;
            for (int i = state.LostIndex + 1; i < players.Count; i++)
            {
                if (players [i].IsLost)
                {
                    state.LostIndex = i;
                    isMore = true;
                    break;
                }
            }
            BattleManager.UI.Root.CutScene.WeaponLost.SetActive(false);
            if (isMore)
                EndAction(false);
            else
                EndAction();
        }
    }
}
