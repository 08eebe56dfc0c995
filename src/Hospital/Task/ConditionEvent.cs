/*
 * Condition that is false on regular checks and reports true through YieldReturn when the graph
 * receives an OnCustomEvent whose EventKey equals sendKey; HospitalFSM.SendEvent is one source of
 * such events.
 */
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;

namespace Hospital.Task
{
    [NodeCanvas.Framework.Task.EventReceiver("OnCustomEvent")]
    public class ConditionEvent : HospitalConditionTask
    {
        public EventKey sendKey;
        
        protected override string info
        {
            get { return "[ " + sendKey + " ]"; }
        }

        protected override bool OnCheck()
        {
            // Regular polling never passes; only a matching event does.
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
