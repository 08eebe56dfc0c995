/*
 * Condition that passes when an FSM event carrying its key arrives. OnCustomEvent compares the key
 * and yields true, so OnCheck itself never passes.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

namespace Item.Task {
	[Category("Maken/Item")]
	[NodeCanvas.Framework.Task.EventReceiver("OnCustomEvent")]
	public class ConditionEvent : ConditionTask {
		public EventKey sendKey;

		protected override string info {
			get {
				return "[ " + sendKey + " ]";
			}
		}

		protected override bool OnCheck() {
			// Event待ちによってチェック済みのため
			// 返値は使用していない
			return false;
		}
		
		public void OnCustomEvent(ParadoxNotion.EventData<EventKey> receivedEvent) {
			if (receivedEvent.value == sendKey) {
				YieldReturn(true);
			}
		}
	}
}
