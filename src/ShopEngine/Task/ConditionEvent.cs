/*
 * This condition never passes when polled. It returns true through YieldReturn when a custom event
 * arrives whose name matches its SendKey, as sent by ShopState.SendEvent.
 */
using UnityEngine;

namespace ShopEngine.Task
{
	[LegacyNodeCanvas.Task.EventListener("OnCustomEvent")]
	public class ConditionEvent : ShopConditionTask
	{
		[SerializeField]
		public SendKey sendKey;

		protected override string info { get { return "[" + sendKey.ToString() + "]"; } }

		protected override bool OnCheck()
		{
			return false;
		}

		public void OnCustomEvent(string receivedEvent)
		{
			if(receivedEvent == sendKey.ToString())
			{
				YieldReturn(true);
			}
		}
	}
}
