/*
 * An enemy-side condition task that passes whenever the battle scene state reports IsDefeat; it
 * keeps no state and reads the flag on each check.
 */
using UnityEngine;
using NodeCanvas;

namespace BattleEngine.EnemyTask
{
    /// <summary>
    /// 勝利確認
    /// </summary>
    public class ConditionVictory : EnemyConditionTask
    {
        public ConditionVictory()
        {
        }

        protected override string info
        {
            get
            {
                return "Victory?";
            }
        }

        protected override bool OnCheck()
        {
            return BattleManager.SceneState.IsDefeat;
        }
    }
}
