/*
 * Condition that passes only on a matching custom event. OnCheck always returns false, so the only
 * way through is OnCustomEvent, which yields true when the received string equals eventKey's enum
 * name.
 */
using LegacyNodeCanvas;
using UnityEngine;

namespace EventQuestEngine.Task
{
	[Category("EventQuestEngine")]
    [LegacyNodeCanvas.Task.EventListener("OnCustomEvent")]
    public class ConditionEvent : ConditionTask
    {
        [SerializeField]
        public StateEventKey eventKey;

        protected override string info { get { return "[" + eventKey.ToString() + "]"; } }

        protected override bool OnCheck()
        {
            return false;
        }

        public void OnCustomEvent(string receivedEvent)
        {
            // Compares against the enum member's name; for example, a key of UnlockCancel matches
            // the string "UnlockCancel".
            if (receivedEvent == eventKey.ToString())
            {
                YieldReturn(true);
            }
        }
    }
}
