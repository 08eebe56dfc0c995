/*
 * Condition that never passes by polling. It passes only when a custom event arrives whose
 * EventKey value equals sendKey, such as the events PollFSM.SendEvent sends.
 */
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;

namespace Poll.Task
{
	[EventReceiver("OnCustomEvent")]
	public class ConditionEvent : PollConditionTask
	{
		// 設定項目
		public EventKey sendKey;


		// Properties
		protected override string info { get { return "[ " + sendKey + " ]"; } }


		// Check
		protected override bool OnCheck()
		{
			return false;
		}

		// OnCustomEvent
		public void OnCustomEvent(ParadoxNotion.EventData<EventKey> receivedEvent)
		{
			if (receivedEvent.value == sendKey) {
				YieldReturn(true);
			}
		}
	}
}
