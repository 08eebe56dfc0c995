/*
 * Condition that never passes on its own check and succeeds only when a custom event string equal
 * to the sendKey name arrives.
 */
using UnityEngine;

namespace CollectionEngine.Task
{
    /// <summary>
    /// SendKeyが受け取れたら、BehaviorTreeを次へ進める。
    /// </summary>
    [LegacyNodeCanvas.Task.EventListener("OnCustomEvent")]
    public class EventCondition : CollectionConditionTask
    {
        [SerializeField]
        public SendKey sendKey;

        protected override string info
        {
            get { return "[" + sendKey.ToString() + "]"; }
        }

        protected override bool OnCheck()
        {
            return false;
        }

        public void OnCustomEvent( string receivedEvent )
        {
            // The match is by enum name, so the sender must pass exactly sendKey.ToString().
            if( receivedEvent == sendKey.ToString())
            {
                YieldReturn(true);
            }
        }
    }
}
