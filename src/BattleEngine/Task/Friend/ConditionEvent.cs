/*
 * Friend condition that passes only when a friend event arrives whose string equals the name of
 * sendKey; FriendActionTask.SendEvent sends exactly that name.
 */
using UnityEngine;
using LegacyNodeCanvas;

namespace BattleEngine.Task.Friend
{
    /// <summary>
    /// フレンドイベント待ち条件
    /// </summary>
    [EventListener("OnCustomEvent")]
    [Category("BattleEngine/Friend")]
    public class ConditionEvent : LegacyNodeCanvas.ConditionTask
    {
        [SerializeField]
        public FriendSendKey sendKey = FriendSendKey.None;
        protected override string info
        {
            get { return "[" + sendKey.ToString() + "]"; }
        }
        protected override bool OnCheck()
        {
            return false;
        }
        /// <summary>
        /// Events arrive as plain strings, so any sender must use the enum name; other strings are
        /// ignored and the condition stays false.
        /// </summary>
        public void OnCustomEvent(string receivedEvent)
        {
            if (receivedEvent == sendKey.ToString())
            {
                YieldReturn(true);
                return;
            }
        }
    }
}
