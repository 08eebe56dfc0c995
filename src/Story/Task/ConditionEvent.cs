/*
 * Never passes through its own check; it succeeds only through YieldReturn, when an OnCustomEvent
 * message carries the same EventKey as the one StoryManager.SendEvent sends.
 */
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using UnityEngine;

namespace Story.Task
{
    [Category("Maken/Story"), NodeCanvas.Framework.Task.EventReceiver("OnCustomEvent")]
    public class ConditionEvent : ConditionTask
    {
        public EventKey sendKey;

        protected override string info { get { return "[ " + sendKey + " ]"; } }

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
