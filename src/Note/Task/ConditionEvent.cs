/*
 * Never passes on a normal check; it reports true through YieldReturn only when a custom event
 * arrives whose value equals sendKey.
 */
namespace Note.Task
{
	using ParadoxNotion;
	using NodeCanvas.Framework;

	[EventReceiver("OnCustomEvent")]
	public class ConditionEvent : NoteConditionTask
	{
		public EventKey sendKey;

		protected override string info
		{
			get { return "[ " + sendKey + " ]"; }
		}

		protected override bool OnCheck()
		{
			return false;
		}

		public void OnCustomEvent(EventData<EventKey> receivedEvent)
		{
			if (receivedEvent.value == sendKey)
			{
				YieldReturn(true);
			}
		}
	}
}
