/*
 * NodeCanvas condition that passes only when a custom event carrying its configured EventKey
 * arrives, so a graph can wait on UI signals.
 */
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using UnityEngine;

namespace TitleEngine.Task
{
    [Category("Maken/Title")]
    [EventReceiver("OnCustomEvent")]
    public class ConditionEvent : ConditionTask
    {
        public EventKey sendKey;

        protected override string info
        {
            get { return "[ " + sendKey + " ]"; }
        }

        /// <summary>
        /// Polling never succeeds; success comes only through YieldReturn in OnCustomEvent.
        /// </summary>
        protected override bool OnCheck()
        {
            return false;
        }

        public void OnCustomEvent(EventData<EventKey> receivedEvent)
        {
            if (receivedEvent.value == sendKey)
            {
                YieldReturn(true);
            }
        }
    }
}
