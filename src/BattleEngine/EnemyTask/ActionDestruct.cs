/*
 * Removes a defeated enemy from the field as an enemy task. OnExecute only creates the sequence,
 * and OnUpdate advances it one step per call. The sequence kills the enemy's data and plays its
 * death, and waits for the enemy death to register if the scene has finished. It then shows the
 * enemy's last message if it has one, updates the remaining-enemy count, and calls Torpidity and
 * StockMake.
 */
using UnityEngine;
using System.Collections;

namespace BattleEngine.EnemyTask
{
    public class ActionDestruct : EnemyActionTask
    {
        IEnumerator destruct;

        protected override string info   { get { return "Destruct"; } }

        protected override void OnExecute()
        {
            destruct = Destruct();
        }

        protected override void OnUpdate()
        {
            if (destruct != null
                && !destruct.MoveNext())
            {
                destruct = null;
            }
        }

        IEnumerator Destruct()
        {
            var enemy = state.Enemy;

            BattleManager.UI.Root.Battle.TargetMarker.SetVisible(true);

            // 死んでるキャラクターにむけて死んでるメッセージを送る
            enemy.Data.Kill();
            enemy.DeadAction(0);

            if (BattleManager.SceneState.IsFinished)
            {
                while (!BattleManager.SceneState.IsEnemyDead)
                {
                    yield return null;
                }
            }

            if (!string.IsNullOrEmpty(enemy.Data.LastMessage))
            {
                BattleManager.UI.Root.Battle.ActionName.Show(enemy.Data.LastMessage);
            }

            var troop = BattleManager.Data.Wave.StrikeTroop;
            BattleManager.UI.Root.Header.SetEnemyCount(troop.SurvivorCount);

            // トドメで敵の行動ゲージを無くす
            state.Enemy.Torpidity();

            // フィールドから外して終了
            troop.StockMake();
        }
    }
}
