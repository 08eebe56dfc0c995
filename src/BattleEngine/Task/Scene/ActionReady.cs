/*
 * Plays the opening sequence once battle data is in place. BattleReady hides the main player's
 * fighter, sets the wave counter, closes the loading screen and opens the curtain. It then plays
 * the weapon's voice and effect, starts the troop's BGM, and readies players and enemies. The
 * Brave, Wave, Ready and Blaze cut-scenes play one after another, plus a boost cut-in when a boost
 * is present. OnUpdate steps the coroutine and ends the action when it finishes; its last step
 * puts the main player into the wait state.
 */
namespace BattleEngine.Task.Scene
{
    using System.Collections;
    using CodeStage.AntiCheat.ObscuredTypes;
    using UnityEngine;
    using Nordatro;
    using UI;

    public class ActionReady : BattleActionTask
    {
        private IEnumerator battleReady;

        protected override string info { get { return "Ready"; } }

        protected override void OnExecute()
        {
            battleReady = BattleReady();
        }

        protected override void OnUpdate()
        {
            if ( battleReady != null && !battleReady.MoveNext() ) battleReady = null;

            if ( battleReady == null ) EndAction();
        }

        private IEnumerator BattleReady()
        {
            CutScene cutScene = BattleManager.UI.Root.CutScene;

            Player player = BattleManager.Data.Players.MainPlayer;
            
            player.UIFighter.SetActive(false);

            // ===============

            // wave
            int round = (int)BattleManager.Data.Wave.Data.WaveCount;
            int count = (int)BattleManager.Data.Wave.Data.MaxCount;
            // The counter gets 0 on the final wave and the wave number otherwise. With MaxCount 3,
            // waves 1 and 2 show 1 and 2, and wave 3 shows 0.
            round = (round == count) ? 0 : round;
            cutScene.BattleWave.SetWaveCount(round);

            // ===============

            // ローディング終了
            SceneFront.TryShowLoading(false, true);

            var frontView = SingletonMonoBehaviour<SceneFront>.Instance;

            if ( frontView != null )
            {
                // With AutoBattleStart the tips panel is hidden at once. Otherwise it is only
                // marked to close and its spinner is turned off. In both cases the loop below
                // waits until the panel is no longer active.
                if ( GameData.AutoBattleStart )
                {
                    frontView.TipsLoading.SetActive(false);
                }
                else
                {
                    frontView.TipsLoading.IsClose = true;
                    frontView.TipsLoading.LoadingEnable(false); // 回転するディスクは消す
                }
                while ( frontView.TipsLoading.IsActive ) yield return null;
            }

            // カーテンオープン
            Setting.SetFPS(60);

            // Cleared by the curtain's completion callback after its 0.5-second open.
            bool isOpen = true;

            BattleManager.UI.Root.Curtain.Open(0.5f, () => isOpen = false);

            while ( isOpen ) yield return null;

            // ===============

            // 歌開始
            int weaponId = (int)player.Data.Weapon.Data.WeaponId;
            int audioId = 10;
            WeaponVoice.Play(weaponId, audioId);

            // Time.timeSinceLevelLoad follows Time.timeScale, so the 2.5-second wait below is
            // measured in scaled time from the voice start.
            float playTime = Time.timeSinceLevelLoad;

            // エフェクト開始
            int effect = 20;
            BattleManager.UI.Root.Battle.Effect.Spawn(effect, player, true);

            // The fighter hidden at the start is shown again only here, after the curtain and the
            // effect.
            player.UIFighter.SetActive(true);
            player.UIFighter.PlaySetup();
            player.UIFighter.PlayWait(true); // 準備完了モーション

            // 待機
            while ( Time.timeSinceLevelLoad - playTime < 2.5f ) yield return null; // エフェクトタイミング || 最短歌の終り

            // 戦闘バトルBGMスタート
            int musicId = (int)BattleManager.Data.Wave.StrikeTroop.Data.Music;
            SoundController.PlayBGM(musicId);

            // ウェポンブレイブ表示?
            cutScene.BattleBrave.SetActive(true);

            // プレイヤー状態中立化
            BattleManager.Data.Players.Startup();

            // 敵の中立化
            BattleManager.Data.Wave.StrikeTroop.Startup();

            bool random = (bool)BattleManager.Data.Basic.RandomTarget;
            // RandomTarget is passed through to choose which enemy's HP bar is set up first.
            Enemy firstEnemy = BattleManager.Data.Wave.StrikeTroop.FirstTarget(random);
            BattleManager.UI.Root.Control.EnemyHP.Setup(firstEnemy, true);

            // パーティBS速度設定
            float blazeRate = BattleManager.Data.Blaze.Rate;
            BattleManager.UI.Root.Control.Party.BlazeSoul.TweenAmount(blazeRate, true);

            // Each cut-scene gets at least one frame, is waited on until it stops playing, and is
            // then hidden before the next is activated, so none of them overlap.
            do yield return null;
            while ( cutScene.BattleBrave.IsPlaying() );

            cutScene.BattleBrave.SetActive(false);

            // ウェーブ表示?
            cutScene.BattleWave.SetActive(true);
            do yield return null;
            while ( cutScene.BattleWave.IsPlaying() );

            cutScene.BattleWave.SetActive(false);

            // レディー表示?
            cutScene.BattleReady.SetActive(true);
            do yield return null;
            while ( cutScene.BattleReady.IsPlaying() );

            cutScene.BattleReady.SetActive(false);

            cutScene.BattleBlaze.SetActive(true);

            do yield return null;
            while ( cutScene.BattleBlaze.IsPlaying() );

            cutScene.BattleBlaze.SetActive(false);

            //============================================
            // ブーストイベント
            //============================================
            var boost = BattleManager.Data.Boost;

            // Boost is null when the battle has no boost event, and the whole cut-in block is then
            // skipped.
            if ( boost != null )
            {
                // Replaces the troop BGM started above with the boost track.
                SoundController.PlayBGM((int)boost.Music);
                BattleManager.UI.Root.Battle.CanvasBG.PlayChange();

                var cutin = BattleManager.UI.Root.Battle.BoostCutin;

                cutin.Play((int)player.Data.TextureId);

                do yield return null;
                while ( cutin.IsPlaying() );

                cutin.SetActive(false);
            }
            //============================================

            player.State.SendEvent(PlayerSendKey.Wait);
        }
    }
}
