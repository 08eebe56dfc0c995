/*
 * Common base for the chat FSM actions, tagging each of them with the LogChatEngine category.
 */
using LegacyNodeCanvas;
using UnityEngine;

namespace LogChatEngine.Task
{
    [Category("LogChatEngine")]
    public abstract class LogChatActionTask : ActionTask
    {
        protected void SwitchType(ChatType type)
        {
            
        }
    }
}
