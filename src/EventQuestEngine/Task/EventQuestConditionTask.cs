/*
 * Base class for the event quest conditions; on init it caches the agent's EventQuestState for
 * subclasses such as ConditionEnd.
 */
using LegacyNodeCanvas;
using UnityEngine;

namespace EventQuestEngine.Task
{
    [Category("EventQuestEngine")]
    public abstract class EventQuestConditionTask : ConditionTask
    {
        protected EventQuestState state;

        protected override string OnInit()
        {
            state = ownerSystem.agent.GetComponent<EventQuestState>();
            return null;
        }
    }
}
