/*
 * Builds the battle scene from the loaded data. This covers the background, speed-line effects,
 * route, players, friends, the enemy troop, header counters, the battle timer, the time limit and
 * the first buff display. OnUpdate steps the Setup coroutine; once it ends, it sends MultiReady
 * for multiplayer battles or ends the action otherwise. OnStop sets the frame rate to 15. Setup
 * waits only for the old background to clear and, at the end, for every player to report ready.
 */
namespace BattleEngine.Task.Scene
{
    using System.Collections;
    using Nordatro;
    using UI;

    public class ActionSetup : BattleActionTask
    {
        private IEnumerator setup;

        protected override string info { get { return "Setup"; } }

        protected override void OnExecute()
        {
            setup = Setup();
        }

        protected override void OnUpdate()
        {
            if ( setup != null && !setup.MoveNext() ) setup = null;

            if ( setup == null )
            {
                if ( BattleManager.Data.Basic.IsMulti ) SendEvent(BattleSendKey.MultiReady);
                else EndAction();
            }
        }

        protected override void OnStop()
        {
            Setting.SetFPS(15);
        }

        private IEnumerator Setup()
        {
            // Local aliases for the shared manager's objects. boost is null when the battle has no
            // boost.
            BattleAsset    battleAsset   = BattleManager.Asset;
            BattleData     battleData    = BattleManager.Data;
            CanvasRoot     uiRoot        = BattleManager.UI.Root;
            CutScene       uiCutscene    = uiRoot.CutScene;
            BattleBoost    boost         = battleData.Boost;
            PlayerList     players       = battleData.Players;
            FriendList     friends       = battleData.Friend;
            EnemyTroop     enemyTroop    = battleData.Wave.StrikeTroop;

            // =====================================
            // 背景セットアップ
            // =====================================
            IEnumerator clearBg = uiRoot.Battle.CanvasBG.ClearBG();

            while ( clearBg.MoveNext() ) yield return null;

            // The new background is set only after ClearBG has run to completion.
            int backgroundId = (int)enemyTroop.Data.Background;

            uiRoot.Battle.CanvasBG.SetBG(backgroundId);

            bool isSecret = (bool)battleData.Wave.Data.IsSecret;
            uiRoot.Battle.CanvasBG.SetSecretFilter(isSecret);

            // With a boost, the troop background is set first and then changed to the boost
            // background.
            if ( boost != null ) uiRoot.Battle.CanvasBG.ChangeBG((int)boost.Background);

            // =====================================
            // エフェクトセットアップ
            // =====================================
            if ( boost != null )
            {
                uiRoot.Battle.BoostCutin.SetSpeedLine(battleAsset.LineSprites(), battleAsset.LineColor(14));
            }

            uiRoot.Battle.BlazeEffect.Make();

            uiRoot.Battle.EnemySpecial.SetSpeedLine(battleAsset.LineSprites());
            uiCutscene.BlazeDrive.SetSpeedLine(battleAsset.LineSprites());

            BattleRoute uiRoute = uiRoot.Battle.Route;
            // Route is activated for Init and deactivated straight after, so it is initialised
            // while active but left hidden.
            uiRoute.SetActive(true);
            uiRoute.Init();
            uiRoute.SetActive(false);

            // =====================================
            // プレイヤー&敵セットアップ
            // =====================================
            players.Setup();
            // Fighter scale comes from the enemy troop's data, so it must be applied after
            // players.Setup.
            players.SetFighterScale(enemyTroop.Data.FighterScale);

            friends.Setup();

            enemyTroop.Make();

            // =====================================
            // UIセットアップ
            // =====================================
            BattleWave    wave    = BattleManager.Data.Wave;
            HeaderBase    header  = BattleManager.UI.Root.Header;
            BattleLogger  logger  = BattleManager.Data.Logger;

            header.SetWaveCount((int)wave.Data.WaveCount, (int)wave.Data.MaxCount);
            // The enemy count shows survivors, not the troop's full size.
            header.SetEnemyCount(wave.StrikeTroop.SurvivorCount);
            header.SetRuby((int)logger.RubyTotal);

            uiRoot.BlazeDrive.SetupEffect();
            uiRoot.Control.GuardAtt.SetupEffect();

            // =====================================
            // 戦闘時間計測開始
            // =====================================
            BattleManager.SceneState.InitBattleTime();

            // =====================================
            // 制限時間のセットアップ
            // =====================================
            int limit = (int)wave.StrikeTroop.Data.LimitTime;

            // A limit of zero or less leaves the clock hidden, as ActionStart left it. For
            // example, a limit of 90 shows the clock set to 90.
            if ( 0 < limit )
            {
                uiRoot.ClockCounter.SetActive(true);
                uiRoot.ClockCounter.SetTime(limit);
            }

            // =====================================
            // 初回バフの表示
            // =====================================
            battleData.BuffSkill.StatusReSpawn();

            // 備考:パッシブを追加するため、バフを使用するフェーズより下にしないこと(表示のするためのタイミング)

            while ( !BattleManager.Data.Players.IsAllReady ) yield return null;
        }
    }
}
