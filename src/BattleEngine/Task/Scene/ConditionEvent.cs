using UnityEngine;
using LegacyNodeCanvas;

namespace BattleEngine.Task.Scene
{
    /// <summary>
    /// イベント受信用の条件タスククラス
    /// </summary>
    [LegacyNodeCanvas.Task.EventListener("OnCustomEvent")]
    [Category("BattleEngine/Scene")]
    public class ConditionEvent : ConditionTask
    {
        #region Script members

        /// <summary>
        /// 送信キー
        /// </summary>
        [SerializeField]
        public BattleSendKey sendKey;

        #endregion Script members

        /// <summary>
        /// タスク名
        /// </summary>
        protected override string info
        {
            // Shown in the graph editor so each listener's key is visible on its node.
            get { return "[" + this.sendKey.ToString() + "]"; }
        }

        /// <summary>
        /// 条件
        /// </summary>
        protected override bool OnCheck()
        {
            // event will be called by the message
            return false;
        }

        /// <summary>
        /// SendEventが呼ばれたときに実行される
        /// </summary>
        public void OnCustomEvent(string receivedEvent)
        {
            // 引数に受け取ったイベントで分ける
            if (receivedEvent == this.sendKey.ToString())
            {
                // OnCheck always returns false, so this condition succeeds only for the single
                // evaluation triggered by a matching event.
                YieldReturn(true);
            }
        }
    }
}
