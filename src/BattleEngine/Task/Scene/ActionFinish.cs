/*
 * Plays the end-of-wave cut-scene, then sends the battle on to the next wave or to victory.
 * OnExecute creates the Finish coroutine and OnUpdate steps it once per frame. When the coroutine
 * ends, the shared finished flag is cleared. Next is raised while more waves remain, and Victory
 * otherwise.
 */
namespace BattleEngine.Task.Scene
{
    using System.Collections;
    using System.Linq;
    using UnityEngine;

    public class ActionFinish : BattleActionTask
    {
        private IEnumerator enumerator;

        protected override void OnExecute()
        {
            enumerator = Finish();
        }

        protected override void OnUpdate()
        {
            // MoveNext returning false means the coroutine has run out, and nulling it makes this
            // branch run only once.
            if ( enumerator != null && !enumerator.MoveNext() )
            {
                enumerator = null;
                // ActionFight sends Finish while this flag is set, so it is reset before the next
                // event is raised.
                BattleManager.SceneState.IsFinished = false;

                if ( BattleManager.Data.Wave.IsNext() ) BattleManager.SceneState.SetEvent(BattleSendKey.Next);
                else BattleManager.SceneState.SetEvent(BattleSendKey.Victory);
            }
        }

        private IEnumerator Finish()
        {
            while ( BattleManager.IsFinishSlow ) yield return null;

            if ( !BattleManager.Data.Basic.IsPvP )
            {
                var enemies = BattleManager.Data.Wave.StrikeTroop.Enemies;
                // Outside PvP, any enemy flagged Runaway skips both cut-scenes. The coroutine ends
                // at once, but the wave or victory routing in OnUpdate still follows.
                var isRunaway = enemies.Any(enemy => (bool)enemy.Data.Runaway);

                if ( isRunaway ) yield break;
            }

            var hits = BattleManager.Data.Logger.LastWave.LastHit;
            // The blaze version plays if any last hit of the final wave was a blaze hit. For
            // example, two last hits with one of them blazing picks BlazeFinishAnimation.
            var animation = hits.Any(hit => (bool)hit.IsBlaze) ? BlazeFinishAnimation() : FinishAnimation();

            while ( animation.MoveNext() ) yield return null;
        }

        private IEnumerator FinishAnimation()
        {
            var finish = BattleManager.UI.Root.CutScene.BattleFinish;

            finish.SetActive(true);

            // The do-while yields one frame before checking IsPlaying, so the freshly activated
            // cut-scene gets a frame to start before its end is tested.
            do yield return null;
            while ( finish.IsPlaying() );

            finish.SetActive(false);
        }

        private IEnumerator BlazeFinishAnimation()
        {
            var finish = BattleManager.UI.Root.CutScene.BattleBlazingFinish;

            finish.SetActive(true);

            do yield return null;
            while ( finish.IsPlaying() );

            finish.SetActive(false);
        }
    }
}
