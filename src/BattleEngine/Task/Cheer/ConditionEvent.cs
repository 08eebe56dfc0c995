/*
 * A condition that fires when the FSM receives a custom event whose name equals the enum name in
 * sendKey. Polling through OnCheck never passes; only the OnCustomEvent listener yields true.
 */
using UnityEngine;
using NodeCanvas;

namespace BattleEngine.Task.Cheer
{
    /// <summary>
    /// 応援 - 指定イベントを受信したら
    /// </summary>
    [Category("BattleEngine/Cheer")]
    [NodeCanvas.Task.EventListener("OnCustomEvent")]
    public class ConditionEvent : ConditionTask
    {
        [SerializeField]
        public CheerSendKey sendKey;

        public ConditionEvent()
        {
        }

        protected override string info
        {
            get
            {
                return "[" + sendKey.ToString() + "]";
            }
        }

        protected override bool OnCheck ()
        {
            return false;
        }

        public void OnCustomEvent(string receivedEvent)
        {
            if ( receivedEvent == sendKey.ToString() )
            {
                // A non-matching event is ignored, and the condition stays false.
                YieldReturn(true);
            }
        }
    }
}
