/*
 * Plays the wave's entrance motion as a wave action after hiding hit damage display at once. On
 * timeout no routine is created, so the first update ends the action.
 */
using UnityEngine;
using System.Collections;

namespace BattleEngine.Task.Wave
{
    public class ActionMotion : WaveActionTask
    {
        IEnumerator enumerator;

        public ActionMotion()
        {
        }

        protected override void OnExecute()
        {
            BattleManager.UI.Root.HitDamage.FadeOut(0f);
            if (!state.IsTimeOut)
                this.enumerator = WaveMotion();
        }

        protected override void OnUpdate()
        {
            if (this.enumerator != null && !this.enumerator.MoveNext())
            {
                this.enumerator = null;
            }
            if (this.enumerator == null)
            {
                EndAction();
            }
        }

        IEnumerator WaveMotion()
        {
            Player player = BattleManager.Data.Players.MainPlayer;
            bool isMove = true;
            BattleEngine.UI.BattleMover mover = BattleManager.UI.Root.Battle.Mover;
            // The mover animation is started without waiting, so it runs while FinishIn is
            // stepped. The routine then waits for the mover's callback, and after that until the
            // player's state reports IsMove.
            mover.FadeAttention(1f, -180f, 1.6f, () => isMove = false);

            IEnumerator finishIn = player.UIBattleGirl.FinishIn();
            while (finishIn.MoveNext())
                yield return null;

            while (isMove)
                yield return null;
            while (!player.State.IsMove)
                yield return null;

            EndAction();
        }
    }
}
