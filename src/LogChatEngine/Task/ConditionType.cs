/*
 * Graph condition that is true when the player has selected this node's channel and it is not
 * already the current one, and false whenever the state machine is in its Init state.
 */
using LegacyNodeCanvas;
using UnityEngine;

namespace LogChatEngine.Task
{
    [Category("LogChatEngine")]
    public class ConditionType : ConditionTask
    {
        public ChatType type;

        protected override string info { get { return "[" + type + "]"; } }

        protected override bool OnCheck()
        {
            if (ChatManager.State.currentStateName == "Init")
                return false;

            if (ChatManager.Instance.CurrentType == type)
                return false;

            return ChatManager.Instance.SelectType == type;
        }
    }
}
