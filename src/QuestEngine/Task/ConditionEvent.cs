/*
 * Condition that never passes on a normal check. Instead, it reports true through YieldReturn when
 * a custom event arrives whose name matches eventKey.
 */
using LegacyNodeCanvas;
using UnityEngine;


namespace QuestEngine.Task
{
    /// <summary>
    /// イベント条件
    /// </summary>
    [Category("QuestEngine")]
    [LegacyNodeCanvas.Task.EventListener("OnCustomEvent")]
    public class ConditionEvent : ConditionTask
    {
        [SerializeField]
        public StateEventKey eventKey;

        
        protected override string info
        {
            get { return "[" + eventKey + "]"; }
        }
        
        
        protected override bool OnCheck() { return false; }


        /// <summary>
        /// カスタムイベント
        /// </summary>
        public void OnCustomEvent(string receivedEvent)
        {
            // Matching uses the enum member's name, the same string QuestActionTask.SendEvent
            // produces with key.ToString().
            if (receivedEvent == eventKey.ToString())
            {
                YieldReturn(true);
            }
        }
    }
}
