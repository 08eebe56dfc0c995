/*
 * A condition that never passes when polled; it reports true through YieldReturn only when a
 * custom event arrives whose key equals sendKey.
 */
using ParadoxNotion;
using NodeCanvas.Framework;

namespace Blacksmith.Task {
	[EventReceiver("OnCustomEvent")]
	public class ConditionEvent : BlacksmithConditionTask {
		//! イベントキー
		public EventKey sendKey;

		//! Inspector表示用
		protected override string info {
			get { return "[ " + sendKey + " ]"; }
		}

		//! 主処理
		protected override bool OnCheck() {
			return false;
		}

		//! イベント受信コールバック
		public void OnCustomEvent(EventData<EventKey> receivedEvent) {
			if ( receivedEvent.value == sendKey ) {
				YieldReturn(true);
			}
		}
	}
}
