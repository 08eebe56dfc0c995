/*
 * Tracks a battle scene's flow and its elapsed time on one component. State queries compare the
 * current state name of the required FSMOwner with fixed names, and SetEvent drives that machine
 * by sending an enum's name as an event string. The timer keeps two values: StartTime marks when
 * the running stretch began, and StackTime adds up finished stretches. StartTimer, StopTimer and
 * InitBattleTime must be used in that cycle for BattleTime to be right.
 */
using UnityEngine;
using LegacyNodeCanvas;
using LegacyNodeCanvas.StateMachines;
using BattleEngine.Task.Scene;

namespace BattleEngine
{
    /// <summary>
    /// シーンの動作/状態を管理
    /// </summary>
    [RequireComponent(typeof(FSMOwner))]
    public class SceneState : MonoBehaviour
    {
        #region Define constants

        /// <summary>
        /// These strings must equal the state names in the FSM graph exactly, because every Is
        /// property is a plain string comparison.
        /// </summary>
        private const string StateNameReady		= "Ready";
        private const string StateNameFight		= "Fight";
        private const string StateNameNextWave	= "NextWave";
        private const string StateNameBlazeDrive = "BlazeDrive";
        private const string StateNameDefeat	= "Defeat";
        private const string StateNameResult	= "Result";
        private const string StateNameEnemyDead = "EnemyDead";

        #endregion Define constants

        #region Script members

        /// <summary>
        /// 制御オーナー
        /// </summary>
        [SerializeField]
        private FSMOwner owner = null;

        /// <summary>
        /// 戦闘結果
        /// </summary>
        [SerializeField]
        private ResultState result = null;

        #endregion Script members

        #region Property

        /// <summary>
        /// 戦闘開始時間
        /// </summary>
        public float StartTime { get; private set; }

        /// <summary>
        /// 積算時間
        /// </summary>
        public float StackTime { get; private set; }

        /// <summary>
        /// Get:戦闘時間
        /// </summary>
        public float BattleTime
        {
            // StartTime is zero while paused, so the paused total is StackTime alone.
            get
            {
                // 計測前
                if ((StackTime == 0.0f) && (StartTime == 0.0f)) return 0;

                // 一時停止中
                if (StartTime == 0.0f) return StackTime;

                // 計測中
                return StackTime + (Time.timeSinceLevelLoad - StartTime);
            }
        }

        /// <summary>
        /// タイマー切れフラグ
        /// </summary>
        public bool IsTimeOut { get; set; }

        /// <summary>
        /// Get/Set:戦闘が終了したか
        /// </summary>
        public bool IsFinished { get; set; }

        /// <summary>
        /// Get/Set:プレイヤーのターンフラグ
        /// </summary>
        public bool IsPlayerTheWorld { get; set; }

        /// <summary>
        /// Get/Set:敗北したプレイヤーのインデックス
        /// </summary>
        public int LostIndex { get; set; }

        /// <summary>
        /// Get:戦闘結果
        /// </summary>
        public ResultState Result
        {
            get { return result; }
        }

        /// <summary>
        /// Get:準備状態か
        /// </summary>
        public bool IsReady
        {
            // Reads the owner field, so it fails if no FSMOwner was assigned in the inspector.
            get { return owner.currentStateName == StateNameReady; }
        }

        /// <summary>
        /// Get:戦闘中か
        /// </summary>
        public bool IsFight
        {
            get { return owner.currentStateName == StateNameFight; }
        }

        /// <summary>
        /// Get:ブレイズドライブ中か
        /// </summary>
        public bool IsBlazeDrive
        {
            get { return owner.currentStateName == StateNameBlazeDrive; }
        }

        /// <summary>
        /// Get:次ウェーブへの移行中か
        /// </summary>
        public bool IsNextWave
        {
            get { return owner.currentStateName == StateNameNextWave; }
        }

        /// <summary>
        /// Get:敗北状態か
        /// </summary>
        public bool IsDefeat
        {
            get { return owner.currentStateName == StateNameDefeat; }
        }

        /// <summary>
        /// Get:戦闘結果表示中か
        /// </summary>
        public bool IsResult
        {
            get { return owner.currentStateName == StateNameResult; }
        }

        /// <summary>
        /// Get:敵死亡演出中か
        /// </summary>
        public bool IsEnemyDead
        {
            get { return owner.currentStateName == StateNameEnemyDead; }
        }

        /// <summary>
        /// Get:メニューボタンの表示が可能か
        /// </summary>
        public bool OpenMenuPermit
        {
            // The menu may open only during Fight or NextWave; every other state, Ready and Result
            // included, returns false.
            get { return (this.IsFight || this.IsNextWave); }
        }
        #endregion Property

        /// <summary>
        /// イベント送信
        /// </summary>
        public void SetEvent(BattleSendKey key)
        {
            // The event string is the enum member's name, the same form ConditionEvent compares
            // against, so renaming a member changes which listeners fire.
            owner.SendEvent(key.ToString());
        }

        /// <summary>
        /// 計測開始
        /// </summary>
        public void StartTimer()
        {
            // Does nothing while the timer is already running, so a second start cannot reset the
            // current stretch; for example, starting at 10s and again at 12s keeps StartTime at
            // 10.
            if (StartTime == 0.0f) StartTime = Time.timeSinceLevelLoad;
        }

        /// <summary>
        /// 一時停止
        /// </summary>
        public void StopTimer()
        {
            // Only a running timer is folded in: started at 10s and stopped at 25s, StackTime
            // grows by 15 and StartTime returns to zero, which BattleTime reads as paused.
            if (StartTime > 0.0f)
            {
                StackTime += Time.timeSinceLevelLoad - StartTime;
                StartTime = 0.0f;
            }
        }

        /// <summary>
        /// 各値を初期化
        /// </summary>
        public void InitBattleTime()
        {
            StackTime = 0.0f;
            StartTime = 0.0f;
            // IsFinished, IsPlayerTheWorld and LostIndex are left as they are; only the timer
            // values and the timeout flag are reset.
            IsTimeOut = false;
        }
    }
}
