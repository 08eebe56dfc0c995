/*
 * A condition that is true only while an event carrying `sendKey` arrives. OnCheck is always
 * false, and OnCustomEvent reports true only for a matching key.
 */
namespace WarRoom.Task
{
	using NodeCanvas.Framework;
	using ParadoxNotion.Design;
	using UnityEngine;

	[Category("Maken/WarRoom")]
	[EventReceiver("OnCustomEvent")]
	public class ConditionEvent : ConditionTask 
	{
		public EventKey sendKey;


		protected override string info 
		{
			get
			{
				return "[ " + sendKey + " ]";
			}
		}

		protected override bool OnCheck()
		{
			return false;
		}

		public void OnCustomEvent(ParadoxNotion.EventData<EventKey> receivedEvent)
		{
			if(receivedEvent.value == sendKey) YieldReturn(true);
		}
	}
}
