/*
 * Runs each frame of active combat. It ticks the buff-skill and item timers by the frame's delta
 * time. It copies whether a TheWorld effect aimed at the enemy side is active into the shared
 * state and the enemy status UI. It then leaves the phase with Finish or Defeat.
 */
namespace BattleEngine.Task.Scene
{
    using System;
    using UnityEngine;
    using UI;
    using Model;

    public class ActionFight : BattleActionTask
    {
        protected override string info { get { return "Fight"; } }

        protected override void OnUpdate()
        {
            UpdateBuffSkill();

            // Finish is checked before Defeat, so a frame where the scene is finished and every
            // player is down sends Finish.
            if ( BattleManager.SceneState.IsFinished )
            {
                SendEvent(BattleSendKey.Finish);
            }
            else if ( BattleManager.Data.Players.IsAllDown )
            {
                SendEvent(BattleSendKey.Defeat);
            }
        }

        private void UpdateBuffSkill()
        {
            BattleManager.Data.BuffSkill.TimeCount(Time.deltaTime);
            BattleManager.Data.Item.TimeCount(Time.deltaTime);

            state.IsPlayerTheWorld = BattleManager.Data.BuffSkill.IsEffect(BattleEngine.Skill.Target.Enemy, BattleEngine.Skill.Parameter.TheWorld, BattleEngine.Skill.Range.None, BattleEngine.Skill.MathType.None);

            BattleManager.UI.Root.EnemyStatus.SetTheWorld(state.IsPlayerTheWorld);
        }
    }
}
