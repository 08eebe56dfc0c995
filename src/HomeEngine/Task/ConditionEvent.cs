/*
 * A condition that never passes through its own check. Instead it succeeds for one evaluation when
 * an OnCustomEvent message carries a HomeSendKey equal to its configured sendKey; this is how
 * HomeState.SendEvent drives transitions.
 */
using ParadoxNotion;
using ParadoxNotion.Design;
using NodeCanvas.Framework;

namespace HomeEngine.Task
{
    [EventReceiver("OnCustomEvent")]
    [Category("Maken/Home")]
    public class ConditionEvent : ConditionTask
    {
        public HomeSendKey sendKey;

        protected override string info
        {
            get { return "[ " + sendKey + " ]"; }
        }

        protected override bool OnCheck()
        {
            return false;
        }

        public void OnCustomEvent(EventData<HomeSendKey> receivedEvent)
        {
            // Only the event value is compared, never its name; HomeState sends the event with a
            // null name.
            if(receivedEvent.value == sendKey) {
                YieldReturn(true);
            }
        }
    }
}
