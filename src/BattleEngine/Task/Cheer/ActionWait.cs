/*
 * Waits until a cheer attack may start. OnExecute clears IsActuate. OnUpdate sends Stop when
 * cheering is disabled; otherwise it waits for IsActuate to be set, for the friend side to be idle
 * and for a target enemy to exist.
 */
using UnityEngine;

namespace BattleEngine.Task.Cheer
{
    /// <summary>
    /// チアリング - 待機。応援完了可能フラグ立てて待機
    /// </summary>
    public class ActionWait : CheerActionTask
    {
        public ActionWait()
        {
        }

        protected override void OnExecute()
        {
            state.IsActuate = false;
        }

        protected override void OnUpdate()
        {
            // 中断や終了フラグをチェック
            if (!state.IsEnable)
            {
                SendEvent(CheerSendKey.Stop);
                return;
            }

            // 実施可能になったタイミングを待つ
            if (!state.IsActuate)
            {
                return;
            }

            // If any friend action is in the setup, wait or actuate state, the cheer waits.
            if (BattleManager.FriendState.IsSetupState ||
                BattleManager.FriendState.IsWaitState ||
                BattleManager.FriendState.IsActuateState)
            {
                // なにか動いてるので待機
                return;
            }

            // アタック可能なエネミーがいるかチェック
            Enemy target = TargetEnemy();
            if (target == null)
            {
                // With no attackable enemy the flag is reset, so IsActuate must be set again
                // before another try.
                state.IsActuate = false;
            }
            else
            {
                EndAction();
            }
        }
    }
}
