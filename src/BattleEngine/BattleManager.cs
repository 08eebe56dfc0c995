/*
 * Holds the scene's battle parts, which are wired in the inspector, and exposes them through
 * static properties that read the singleton Instance. The data and asset holders are created by
 * the manager itself. It also controls the global time scale. FinishSlow tweens the scale from 1
 * toward 0.3 over two seconds and then restores 1, and CancelSlow ends that early. The remaining
 * methods switch groups of UI.Root parts on or off for the result, defeat and end screens, and
 * each one sets every listed part explicitly.
 */
using BattleEngine.UI;
using DG.Tweening;
using Nordatro;
using UnityEngine;

namespace BattleEngine
{
    public class BattleManager : SingletonMonoBehaviour<BattleManager>
    {
        [SerializeField, Space(10)]
        private bool isDebug = false;

        public static BattleEngine.UI.BattleUI UI
        {
            get { return Instance.ui; }
        }

        public static BattleData Data
        {
            get { return Instance.data; }
        }

        public static BattleAsset Asset
        {
            get { return Instance.asset; }
        }

        public static BattleFSM BattleFSM
        {
            get { return Instance.battleFSM; }
        }

        public static SceneState SceneState
        {
            get { return Instance.sceneState; }
        }

        public static FriendState FriendState
        {
            get { return Instance.friendState; }
        }

        public static CheerState CheerState
        {
            get { return Instance.cheerState; }
        }

        /// <summary>
        /// Battle effects that the scene uses by role. The ids follow the other battle effects
        /// (the attacks take 1 to 7, guard 18 and 19, summon 20, break 21).
        /// </summary>
        public enum EffectType
        {
            BlazeStroke = 15,
            FlickGlow = 17,
        }

        /// <summary>
        /// Test switches for the battle test data (BattleTest): a friend cheers, the battle runs as
        /// a multiplayer battle, the player is in the tutorial. Set in the inspector.
        /// </summary>
        public static bool IsTestCheer { get { return Instance.isTestCheer; } }
        public static bool IsTestMulti { get { return Instance.isTestMulti; } }
        public static bool IsTestTutee { get { return Instance.isTestTutee; } }

        /// <summary>
        /// This is a plain static auto-property with no instance field behind it, so unlike its
        /// neighbours it does not read through Instance.
        /// </summary>
        public static bool IsRecovery { get; set; }

        /// <summary>
        /// True from the moment FinishSlow starts until its tween completes or CancelSlow kills it.
        /// </summary>
        public static bool IsFinishSlow
        {
            get { return Instance.finishSlow != null; }
        }

        public static bool IsDebug
        {
            get { return false; }
        }

        /// <summary>
        /// Touch is blocked while the scene is not fighting, or while time is fully stopped at a
        /// scale of exactly 0. A slowed scale such as 0.3 during FinishSlow still allows touch.
        /// </summary>
        public bool IsTouchForbid()
        {
            if (!SceneState.IsFight) return true;
            return 0 == Time.timeScale;
        }

        [SerializeField, Space(10)]
        private BattleUI ui;
        [SerializeField]
        private BattleFSM battleFSM;
        [SerializeField]
        private SceneState sceneState;
        [SerializeField]
        private FriendState friendState;
        [SerializeField]
        private CheerState cheerState;
        [SerializeField, Space(10)]
        private bool isTestCheer = false;
        [SerializeField]
        private bool isTestMulti = false;
        [SerializeField]
        private bool isTestTutee = false;
        /// <summary>
        /// Created with the manager and never serialized, so Data and Asset return these same two
        /// objects for the manager's whole life.
        /// </summary>
        BattleData data = new BattleData();
        BattleAsset asset = new BattleAsset();
        /// <summary>
        /// Holds the running slow-motion tween, or null when none is running. FinishSlow and
        /// IsFinishSlow both use it as the flag.
        /// </summary>
        Tween finishSlow;

        public void FinishSlow()
        {
            // Without this guard, a second call would start another tween from 1 and the scale
            // would jump back up mid-slowdown.
            if (finishSlow != null) return;
            // The getter always returns 1, so the tween starts at scale 1 whatever the current
            // value. It runs on unscaled time; otherwise lowering Time.timeScale would also slow
            // the tween that lowers it. On completion the field is cleared first, so CancelSlow
            // only resets the scale to 1 and does not kill the tween that is finishing.
            finishSlow = DOTween.To(() => 1f, t => Time.timeScale = t, 0.3f, 2f).SetEase(Curve.BattleFinishSlow).SetUpdate(isIndependentUpdate: true).OnComplete(() => {
                finishSlow = null;
                CancelSlow();
            });
        }

        public void CancelSlow()
        {
            if (finishSlow != null)
            {
                // With false, the tween stops where it is without jumping to its end value of 0.3;
                // the scale is then set to 1 below.
                finishSlow.Kill(false);
                finishSlow = null;
            }
            // This runs even when no tween exists, so the call also returns the time scale from
            // any other value, such as a 0 pause, to 1.
            Time.timeScale = 1f;
        }

        public void OnDetectionEvent()
        {
            BattleLogger.EnableMemoryCheat(true);
        }

        /// <summary>
        /// Hides the battle HUD, the in-battle menus and every battle cut scene so that none of
        /// them sits over the result screen.
        /// </summary>
        public void SetResultInActive()
        {
            UI.Root.Header.SetActive(false);
            UI.Root.BlazeDrive.SetActive(false);
            UI.Root.ClockCounter.SetActive(false);
            UI.Root.HitDamage.SetActive(false);
            UI.Root.Control.SetMagicCircle(false);
            UI.Root.Control.SetGuardIcon(false);
            UI.Root.Control.Party.SetActive(false);
            UI.Root.Control.EnemyHP.SetActive(false);
            UI.Root.Control.BuffStatus.SetActive(false);
            UI.Root.Battle.FighterMaker.SetActive(false);
            UI.Root.Battle.EnemyMaker.SetActive(false);
            UI.Root.Battle.Multi.SetActive(false);
            UI.Root.Menu.SetTiledBG(false);
            UI.Root.Menu.Pause.SetActive(false);
            UI.Root.Menu.Retire.SetActive(false);
            UI.Root.Menu.Retreat.SetActive(false);
            UI.Root.Menu.Warning.SetActive(false);
            UI.Root.CutScene.BattleBrave.SetActive(false);
            UI.Root.CutScene.BattleWave.SetActive(false);
            UI.Root.CutScene.BattleReady.SetActive(false);
            UI.Root.CutScene.BattleBlaze.SetActive(false);
            UI.Root.CutScene.BattleFinish.SetActive(false);
            UI.Root.CutScene.BattleBlazingFinish.SetActive(false);
            UI.Root.CutScene.Bombed.SetActive(false);
            UI.Root.CutScene.Burnup.SetActive(false);
            UI.Root.CutScene.Death.SetActive(false);
            UI.Root.CutScene.Timeup.SetActive(false);
        }

        /// <summary>
        /// Shows every result panel with paging turned off, and keeps only the Defeat panel hidden.
        /// </summary>
        public void SetResultActive()
        {
            UI.Root.ResultEvent.SetActive(true);
            UI.Root.Control.SetBorder(true);
            UI.Root.Control.Result.SetActive(true);
            UI.Root.Battle.Result.SetActive(true);
            UI.Root.Battle.Result.Record.SetActive(true);
            UI.Root.Battle.Result.Bonus.SetActive(true);
            UI.Root.Battle.Result.Bonus.PaginateEnable(false);
            UI.Root.Battle.Result.Achieve.SetActive(true);
            UI.Root.Battle.Result.Achieve.PaginateEnable(false);
            UI.Root.Battle.Result.Fame.SetActive(true);
            UI.Root.Battle.Result.Fame.PaginateEnable(false);
            UI.Root.Battle.Result.Character.SetActive(true);
            UI.Root.Battle.Result.Character.PaginateEnable(false);
            UI.Root.Battle.Result.Item.SetActive(true);
            UI.Root.Battle.Result.Item.PaginateEnable(false);
            UI.Root.Battle.Result.Weapon.SetActive(true);
            UI.Root.Battle.Result.Weapon.PaginateEnable(false);
            UI.Root.Battle.Result.Defeat.SetActive(false);
            UI.Root.Battle.Result.Multi.SetActive(true);
            UI.Root.Battle.Result.Assist.SetActive(true);
            UI.Root.MultiBonus.SetActive(true);
            UI.Root.MultiBonus.PaginateEnable(false);
            UI.Root.MultiAssist.SetActive(true);
            UI.Root.MultiAssist.PaginateEnable(false);
        }

        /// <summary>
        /// This is the reverse of SetResultActive. Inside Result only the Defeat panel is shown,
        /// and the multiplayer views, reward panels and assist panels are hidden.
        /// </summary>
        public void SetDefeatActive()
        {
            UI.Root.ResultEvent.SetActive(true);
            UI.Root.Control.SetBorder(true);
            UI.Root.Control.Result.SetActive(true);

            UI.Root.Battle.Multi.SetActive(false);
            UI.Root.Battle.Result.SetActive(true);
            UI.Root.Battle.Result.Record.SetActive(false);
            UI.Root.Battle.Result.Bonus.SetActive(false);
            UI.Root.Battle.Result.Achieve.SetActive(false);
            UI.Root.Battle.Result.Fame.SetActive(false);
            UI.Root.Battle.Result.Character.SetActive(false);
            UI.Root.Battle.Result.Item.SetActive(false);
            UI.Root.Battle.Result.Weapon.SetActive(false);
            UI.Root.Battle.Result.Assist.SetActive(false);
            UI.Root.Battle.Result.Multi.SetActive(false);
            UI.Root.Battle.Result.Defeat.SetActive(true);
            UI.Root.MultiBonus.SetActive(false);
            UI.Root.MultiAssist.SetActive(false);
        }

        /// <summary>
        /// Hides the whole Control and Battle roots, which also covers the children that the
        /// methods above toggled one by one.
        /// </summary>
        public void SetEndInActive()
        {
            UI.Root.Control.SetActive(false);
            UI.Root.Battle.SetActive(false);
            UI.Root.MultiBonus.SetActive(false);
            UI.Root.MultiAssist.SetActive(false);
        }
    }
}
