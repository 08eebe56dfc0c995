/*
 * Runs as a node of the scene state machine and starts, pauses or stops the battle timer on the
 * SceneState found by its base class, finishing in the same call.
 */
using UnityEngine;

namespace BattleEngine.Task.Scene
{
    public class ActionTimer : BattleActionTask
    {
        public enum Type
        {
            Start,
            Pause,
            Stop
        }

        #region Script members

        /// <summary>
        /// Chosen per node; Pause and Stop both stop the clock, but only Stop logs the time and
        /// touches the cut scene.
        /// </summary>
        public Type type = Type.Start;

        #endregion Script members

        /// <summary>
        /// タスク名
        /// </summary>
        protected override string info
        {
            get { return "Timer [" + type.ToString() + "]"; }
        }

        /// <summary>
        /// 実行
        /// </summary>
        protected override void OnExecute()
        {
            // 計測開始
            if (type == Type.Start) state.StartTimer();

            // 一時停止(ポーズ)
            if (type == Type.Pause) state.StopTimer();

            // 終了
            if (type == Type.Stop)
            {
                state.StopTimer();

                var log = BattleManager.Data.Logger;
                // StopTimer runs first so that the logged time includes the stretch that was still
                // running.
                log.LastWave.BattleTime = state.StackTime;

                var root = BattleManager.UI.Root;
                var cs = root.CutScene;

                // カットシーン中ならキャンセル
                if (cs.Timeup.IsActive)
                {
                    cs.Timeup.SetActive(false);
                }
            }

            EndAction();
        }
    }
}
