/*
 * Condition that fires only through events. OnCheck always returns false, and OnCustomEvent yields
 * true for one check when a received PurchaseSendKey equals the configured sendKey.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;

namespace PurchaseEngine
{
	[Category("Maken/Purchase")]
	[EventReceiver("OnCustomEvent")]
	public class PurchaseEventCondition : ConditionTask {

		public PurchaseSendKey sendKey;

		protected override string info {
			get {
				return string.Format("[ {0} ]", sendKey);
			}
		}

		protected override bool OnCheck(){
			return false;
		}

		public void OnCustomEvent(EventData<PurchaseSendKey> receivedEvent)
		{
			if(receivedEvent.value == sendKey) {
				YieldReturn(true);
			}
		}
	}
}
