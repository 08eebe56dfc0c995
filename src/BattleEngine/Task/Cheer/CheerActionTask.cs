/*
 * The base class for cheer actions: OnInit stores the agent's CheerState in state, which
 * subclasses read, and the helpers send typed events and pick a target enemy.
 */
using UnityEngine;
using NodeCanvas;

namespace BattleEngine.Task.Cheer
{
    /// <summary>
    /// 応援操作ベースクラス
    /// </summary>
    [Category("BattleEngine/Cheer")]
    public abstract class CheerActionTask : ActionTask
    {
        protected CheerState state = null;

        protected CheerActionTask()
        {
        }

        protected override string OnInit()
        {
            state = ownerSystem.agent.GetComponent<CheerState>();
            return null;
        }

        // 自身のFSMにイベントを送る
        public void SendEvent(CheerSendKey key)
        {
            // Sends the enum member's name, which is the string ConditionEvent compares against.
            SendEvent(key.ToString());
        }

        // ターゲットエネミー取得
        protected Enemy TargetEnemy()
        {
            // 既存のターゲットがいるか
            Enemy target = BattleManager.UI.Root.Control.EnemyHP.Enemy;
            // Keeps the enemy shown in the HP display if it can still be attacked; otherwise it
            // takes the first result of SelectTarget(1), or null when that returns nothing.
            if( target == null || !target.IsTargetAttack() )
            {
                // アタック可能なエネミーを検索
                Enemy[] targets = BattleManager.Data.Wave.StrikeTroop.SelectTarget(1);
                if (0 < targets.Length)
                {
                    target = targets[0];
                }
                else
                {
                    target = null;
                }
            }
            return target;
        }
    }
}
