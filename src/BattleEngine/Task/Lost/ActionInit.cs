/*
 * Finds the first lost player in the result list and stores its index. If one exists, the BGM
 * stops over 0.5 s and the action ends with failure; otherwise it ends with success.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleEngine.Task.Lost
{
    /// <summary>
    /// 武器ロストの機能の初期化
    /// </summary>
    public class ActionInit : LostActionTask
    {
        protected override void OnExecute()
        {
            bool isLost = false;
            List<ResultPlayer> players = BattleManager.Data.Result.Players;
            for (int i = 0; i < players.Count; i++)
            {
                if (players[i].IsLost)
                {
                    state.LostIndex = i;
                    isLost = true;
                    break;
                }
            }
            // An empty player list also ends with success.
            if (isLost)
            {
                Nordatro.SoundController.StopBGM(0.5f);
                EndAction(false);
            }
            else
                EndAction(true);
        }
    }
}
