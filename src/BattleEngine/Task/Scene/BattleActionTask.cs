/*
 * Base for scene action tasks: on init it stores the agent's SceneState in state for derived tasks
 * such as ActionTimer, and it sends BattleSendKey events by name.
 */
using LegacyNodeCanvas;

namespace BattleEngine.Task.Scene
{
    /// <summary>
    /// イベント送信用のアクションタスク基底クラス
    /// </summary>
    [Category("BattleEngine/Scene")]
    public abstract class BattleActionTask : ActionTask
    {
        #region Script members

        /// <summary>
        /// シーンの状態
        /// </summary>
        protected SceneState state = null;

        #endregion Script members

        /// <summary>
        /// 初期化
        /// </summary>
        /// <returns>成功ならnull</returns>
        protected override string OnInit()
        {
            // 依存関係
            state = this.ownerSystem.agent.GetComponent<SceneState>();

            return null;
        }

        /// <summary>
        /// イベント送信
        /// </summary>
        public void SendEvent(BattleSendKey key)
        {
            // Converts the key to its member name so that it matches ConditionEvent's comparison.
            this.SendEvent(key.ToString());
        }
    }
}
