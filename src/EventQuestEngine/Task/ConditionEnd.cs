/*
 * Condition that holds when the event quest scene is neither enabled nor loading. It is always
 * false while the state is waiting.
 */
using UnityEngine;
using Nordatro;

namespace EventQuestEngine.Task
{
    public class ConditionEnd : EventQuestConditionTask
    {
        protected override string info { get { return "Active？"; } }
        protected override bool OnCheck()
        {
            // While waiting, the check fails whatever the scene flags are.
            if (state.IsWait == true)
            {
                return false;
            }

            return !(Nordatro.SingletonMonoBehaviour<EventQuestScene>.Instance.IsEnable == true ||
                     Nordatro.SingletonMonoBehaviour<EventQuestScene>.Instance.IsLoad == true);
        }
    }
}
