/*
 * Puts the battle into a known starting state. OnExecute sets the frame rate to 30, stops the BGM
 * and enlarges the DOTween pools. It then resets or toggles each UI block: header, controls,
 * damage numbers, clock, battle layer, menu panels and cut-scenes, hiding many so later actions
 * can show them. In debug mode it also starts a login session coroutine, which OnUpdate steps
 * until done; otherwise the action ends on the first update. OnStop gives the obscured value types
 * new random crypto keys and switches off the logger's memory-cheat mode.
 */
namespace BattleEngine.Task.Scene
{
    using System;
    using System.Collections;
    using CodeStage.AntiCheat.ObscuredTypes;
    using DG.Tweening;
    using UnityEngine;

    public class ActionStart : BattleActionTask
    {
        private IEnumerator debugSession;

        protected override string info { get { return "Start"; } }

        protected override void OnExecute()
        {
            Nordatro.Setting.SetFPS(30);

            Nordatro.SoundController.StopBGM(0.2f);

            // Raises DOTween's tweener capacity to 8000 and its sequence capacity to 7000 before
            // the battle starts.
            DOTween.SetTweensCapacity(8000, 7000);

            //=====================================
            // 全UIを基本状態に
            //=====================================
            BattleManager.UI.Root.Header.Reset();
            BattleManager.UI.Root.Header.SetActive(true);

            BattleManager.UI.Root.Curtain.SetActive(true);

            BattleManager.UI.Root.Control.SetActive(true);
            BattleManager.UI.Root.Control.SetBorder(false);
            BattleManager.UI.Root.Control.Party.Reset();
            BattleManager.UI.Root.Control.Party.SetActive(true);
            BattleManager.UI.Root.Control.Party.BlazeSoul.Reset();
            BattleManager.UI.Root.Control.EnemyHP.SetActive(true);
            BattleManager.UI.Root.Control.GuardAtt.SetAttention(false, false);
            BattleManager.UI.Root.Control.ScrollBG.GuardColor(false);
            BattleManager.UI.Root.Control.Result.SetActive(false);
            BattleManager.UI.Root.Control.SetGuardIcon(true);

            BattleManager.UI.Root.HitDamage.Reset();
            BattleManager.UI.Root.HitDamage.SetActive(true);

            // The clock is reset and hidden here; ActionSetup shows it again only for a positive
            // time limit.
            BattleManager.UI.Root.ClockCounter.Reset();
            BattleManager.UI.Root.ClockCounter.SetActive(false);

            BattleManager.UI.Root.BlazeDrive.SetActive(true);
            BattleManager.UI.Root.BlazeDrive.Reset();

            BattleManager.UI.Root.Battle.SetActive(true);
            // Girl displays left over from a previous battle are cleared.
            BattleManager.UI.Root.Battle.CanvasBG.Girls.Clear();
            BattleManager.UI.Root.Battle.WeaponGirls.Clear();

            BattleManager.UI.Root.Battle.FighterMaker.SetActive(true);
            BattleManager.UI.Root.Battle.EnemyMaker.SetActive(true);

            BattleManager.UI.Root.Battle.EnemySpecial.SetActive(false);

            // The battle curtain is set to black while it stays hidden.
            BattleManager.UI.Root.Battle.Curtain.SetColor(Color.black);
            BattleManager.UI.Root.Battle.Curtain.SetActive(false);
            BattleManager.UI.Root.Battle.Result.SetActive(false);

            BattleManager.UI.Root.Battle.Route.SetActive(false);

            BattleManager.UI.Root.Battle.BoostCutin.SetActive(false);

            BattleManager.UI.Root.Battle.Multi.Clear();
            BattleManager.UI.Root.Battle.Multi.SetActive(false);

            BattleManager.UI.Root.Battle.PlayerAtt.SetActive(true);
            BattleManager.UI.Root.Battle.ActionName.SetActive(true);

            BattleManager.UI.Root.Drop.SetActive(true);

            //=====================================
            // メニューUI
            //=====================================
            BattleManager.UI.Root.Menu.SetActive(true);
            // The menu root stays active while each of its panels is hidden, until one is opened.
            BattleManager.UI.Root.Menu.SetTiledBG(false);
            BattleManager.UI.Root.Menu.Pause.SetActive(false);
            BattleManager.UI.Root.Menu.Retire.SetActive(false);
            BattleManager.UI.Root.Menu.Retreat.SetActive(false);
            BattleManager.UI.Root.Menu.Warning.SetActive(false);

            //=====================================
            // カットシーン
            //=====================================
            BattleManager.UI.Root.CutScene.SetActive(true);

            // The cut-scene root is active but each listed child is hidden, so ActionReady and
            // ActionFinish only need to activate the one they play.
            BattleManager.UI.Root.CutScene.Curtain.SetActive(false);

            BattleManager.UI.Root.CutScene.BlazeDrive.SetActive(false);

            BattleManager.UI.Root.CutScene.WeaponLost.SetActive(false);
            BattleManager.UI.Root.CutScene.WeaponNew.SetActive(false);
            BattleManager.UI.Root.CutScene.ResultLose.SetActive(false);

            BattleManager.UI.Root.CutScene.BattleBrave.SetActive(false);
            BattleManager.UI.Root.CutScene.BattleWave.SetActive(false);
            BattleManager.UI.Root.CutScene.BattleReady.SetActive(false);
            BattleManager.UI.Root.CutScene.BattleBlaze.SetActive(false);
            BattleManager.UI.Root.CutScene.BattleFinish.SetActive(false);
            BattleManager.UI.Root.CutScene.BattleBlazingFinish.SetActive(false);

            BattleManager.UI.Root.CutScene.Timeup.SetActive(false);
            BattleManager.UI.Root.CutScene.Bombed.SetActive(false);
            BattleManager.UI.Root.CutScene.Burnup.SetActive(false);
            BattleManager.UI.Root.CutScene.Death.SetActive(false);

            BattleManager.UI.Root.ClearItem.SetActive(false);
            BattleManager.UI.Root.MultiBonus.SetActive(false);
            BattleManager.UI.Root.MultiAssist.SetActive(false);

            BattleManager.UI.Root.ResultEvent.SetActive(false);

            //=====================================
            // ガードロック
            //=====================================
            BattleManager.UI.Root.GuardLock(false);

            //=====================================
            // デバッグセッション
            //=====================================
            if ( BattleManager.IsDebug ) debugSession = Menu.DebugLogin.Session(false, false, false);
        }

        protected override void OnUpdate()
        {
            // Without debug mode debugSession stays null, and the action ends on its first update.
            if ( debugSession != null && !debugSession.MoveNext() ) debugSession = null;

            if ( debugSession == null ) EndAction();
        }

        protected override void OnStop()
        {
            //=====================================
            // チート用に暗号キーをランダム化
            //=====================================
            ObscuredInt.SetNewCryptoKey(UnityEngine.Random.Range(1000, 9999));
            // Integer Random.Range excludes its upper bound, so these keys are drawn from 1000 to
            // 9998. The string key is that number's decimal text.
            ObscuredFloat.SetNewCryptoKey(UnityEngine.Random.Range(1000, 9999));
            // The bool key is drawn from 200 to 229, which fits in a byte.
            ObscuredBool.SetNewCryptoKey((byte)UnityEngine.Random.Range(200, 230));
            ObscuredString.SetNewCryptoKey(UnityEngine.Random.Range(1000, 9999).ToString());

            BattleLogger.EnableMemoryCheat(false);
        }
    }
}
