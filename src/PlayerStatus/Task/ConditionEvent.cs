/*
 * OnCheck always returns false, so this condition can only pass through YieldReturn(true). That
 * happens when OnCustomEvent receives an event whose EventKey value equals sendKey.
 */
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using UnityEngine;
using Manager = PlayerStatus.Manager;

namespace PlayerStatus.Task {
	/// <summary>
	/// UIからの状態
	/// </summary>
	[Category ("Nordatro/PlayerStatus")]
	[NodeCanvas.Framework.Task.EventReceiver ("OnCustomEvent")]
	public class ConditionEvent : ConditionTask {
		public EventKey sendKey;

		protected override string info { get { return "[ " + sendKey + " ]"; } }

		protected override bool OnCheck () {
			return false;
		}

		public void OnCustomEvent (EventData<EventKey> receivedEvent) {
			if (receivedEvent.value == sendKey) {
				YieldReturn (true);
			}
		}
	}
}
