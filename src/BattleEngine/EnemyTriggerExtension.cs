/*
 * Maps an enemy motion trigger to its effect: SM_AtkHit calls the enemy's AttackImpact and returns
 * true, while any other trigger does nothing and returns false.
 */
using UnityEngine;

namespace BattleEngine
{
    // モーションに登録されているイベント名はリプレースしません。
    public static class  EnemyTriggerExtension
    {
        public static bool Run(this EnemyTrigger trigger, Enemy enemy)
        {
            switch(trigger)
            {
                case EnemyTrigger.SM_AtkHit:
                return AtkHit(enemy);
            }
            return false;
        }

        static bool AtkHit(Enemy enemy)
        {
            enemy.AttackImpact();
            return true;
        }
    }
}
