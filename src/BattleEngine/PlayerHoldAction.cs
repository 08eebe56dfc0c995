/*
 * Keeps the player idle. The wait animation starts only if it is not already playing, so it is
 * never restarted, and the task ends on the first update that finds a positive search target
 * count.
 */
using UnityEngine;

namespace BattleEngine
{
    public class PlayerHoldAction : PlayerActionTask
    {
        protected override string info   { get { return "Hold"; } }

        protected override void OnExecute()
        {
            if (!state.Player.UIFighter.IsPlayingWait())
            {
                state.Player.UIFighter.PlayWait(false);
            }
        }

        protected override void OnUpdate()
        {
            var troop = BattleManager.Data.Wave.StrikeTroop;
            if (0 < troop.SearchTargetCount)
            {
                EndAction();
            }
        }
    }
}
