/*
 * Graph condition that is never true when polled. It returns true only through YieldReturn when an
 * OnCustomEvent arrives whose value equals sendKey; other keys are ignored.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;

namespace GachaEngine.Task
{
    [NodeCanvas.Framework.Task.EventReceiver("OnCustomEvent")]
    public class ConditionEvent : GachaConditionTask
    {
        public GachaSendKey sendKey;

        protected override string info
        {
            get
            {
                return "[ " + sendKey.ToString() + " ]";
            }
        }

        protected override bool OnCheck()
        {
            return false;
        }

        public void OnCustomEvent(EventData<GachaSendKey> receivedEvent)
        {
            if (receivedEvent.value == sendKey)
            {
                YieldReturn(true);
            }
        }
    }
}
