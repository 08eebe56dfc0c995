/*
 * Runs the opening of a wave as a coroutine that OnUpdate advances once per update, ending the
 * action when it finishes. It sets up the main player's spawn effect and fighter UI, starts the
 * strike troop and points the enemy HP gauge at the first target. It then plays three cut scenes
 * one after another.
 */
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using BattleEngine.UI;

namespace BattleEngine.Task.Wave
{
    public class ActionBattle : WaveActionTask
    {
        private IEnumerator battleStart = null;

        protected override void OnExecute()
        {
            battleStart = BattleStart();
        }

        protected override void OnUpdate()
        {
            if (battleStart != null)
            {
                if (!battleStart.MoveNext())
                {
                    battleStart = null;
                }
            }
            if (battleStart == null)
            {
                EndAction();
            }
        }

        private IEnumerator BattleStart()
        {
            var ui = BattleManager.UI;
            var root = ui.Root;
            var cs = root.CutScene;
            var data = BattleManager.Data;

            // プレイヤー
            var player = data.Players.MainPlayer;

            int effect = 20; //召喚
            root.Battle.Effect.Spawn(effect, player, true);

            player.UIFighter.SetActive(true);

            player.UIFighter.PlaySetup();
            player.UIFighter.PlayWait(true);

            // 最初の敵まで準備
            data.Wave.StrikeTroop.Startup();
            var random = (bool)data.Basic.RandomTarget;
            var firstEnemy = data.Wave.StrikeTroop.FirstTarget(random);
            root.Control.EnemyHP.Setup(firstEnemy, true);

            cs.BattleWave.SetActive(true);
            // The do-while yields before the first IsPlaying check, so each cut scene gets at
            // least one frame even if it reports not playing when activated.
            do
            {
                yield return null;
            } while (cs.BattleWave.IsPlaying());
            // Each cut scene is hidden before the next is shown, so only one of them is active at
            // a time.
            cs.BattleWave.SetActive(false);

            cs.BattleReady.SetActive(true);
            do
            {
                yield return null;
            } while (cs.BattleReady.IsPlaying());
            cs.BattleReady.SetActive(false);

            cs.BattleBlaze.SetActive(true);
            do
            {
                yield return null;
            } while (cs.BattleBlaze.IsPlaying());
            cs.BattleBlaze.SetActive(false);
        }
    }
}
