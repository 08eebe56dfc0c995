/*
 * Holds the area battle data types: RankData pairs an NPC id with a weapon id, and Timer counts
 * down whole seconds. AreaBattleScene keeps three flags that callers set through LoadStart,
 * LoadFinish and SetEnable.
 */
using AreaBattle.Def;
using UnityEngine;
using UnityEngine.UI;
using Nordatro;

/// <summary>
/// エリアバトルのゲームのメインとなるクラス
/// </summary>
namespace AreaBattle {
    /// <summary>
    /// ランキングの情報
    /// </summary>
    public struct RankData {
        public int npcId;       //ユーザーネーム
        public int weaponId;    //所持武器

        public RankData(int npc, int weapon) {
            this.npcId = npc;
            this.weaponId = weapon;
        }
    }

    /// <summary>
    /// エリアバトル用のタイマー
    /// </summary>
    public struct Timer {
        public bool opened;     //タイマーが進むかどうか
        public int timeLeft;    //残り時間
        public float startTime; //スタート時間

        public Timer(bool opened, int timeLeft) {
            this.opened = opened;
            this.timeLeft = timeLeft;
            // Start time comes from real time since startup, so the countdown is unaffected by
            // Time.timeScale.
            this.startTime = UnityEngine.Time.realtimeSinceStartup;
        }

        /// <summary>
        /// 現在の残り時間
        /// </summary>
        public int CurrentTimeLeft {
            get {
                // Elapsed seconds are floored and the result is clamped at zero; with timeLeft 60,
                // after 12.7 seconds it returns 48, and after 75 seconds it returns 0 rather than
                // -15.
                return Mathf.Max(0, timeLeft - Mathf.FloorToInt(Time.realtimeSinceStartup - startTime));
            }
        }
    }

    public class AreaBattleScene : MonoBehaviour, ISceneRootEnable {
        /// <summary>ロード中フラグ</summary>
        [SerializeField]
        private bool isLoad;

        /// <summary>準備完了フラグ</summary>
        [SerializeField]
        private bool isReady;

        /// <summary>有効になっている</summary>
        [SerializeField]
        private bool isEnable;

        /// <summary>ロード中フラグ</summary>
        public bool IsLoad {
            get { return isLoad; }
        }
        /// <summary>準備完了フラグ</summary>
        public bool IsReady {
            get { return isReady; }
        }
        /// <summary>有効になっている</summary>
        public bool IsEnable {
            get { return isEnable; }
        }

        /// <summary>
        /// ロードが開始されたことを知らせるやつ
        /// </summary>
        public void LoadStart() {
            isLoad = true;
            // Clears readiness from any earlier load, so IsReady reads false until LoadFinish
            // runs.
            isReady = false;
        }

        /// <summary>
        /// ロードが完了したことを知らせるやつ
        /// </summary>
        public void LoadFinish() {
            // isLoad stays true here, so after a finished load both IsLoad and IsReady read true.
            isReady = true;
        }

        /// <summary>
        /// 有効状態をセットする（リロードはかかる）
        /// </summary>
        /// <param name="value">有効かどうか</param>
        public void SetEnable(bool value) {
            isEnable = value;

            //無効化
            if(!value) {
                isLoad = false;
                isReady = false;
            }
        }
    }
}
