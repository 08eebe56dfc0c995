/*
 * A condition that never passes by check and fires only when a custom event matches its key.
 */
using LegacyNodeCanvas;

using UnityEngine;

namespace WeaponStatus.Task
{
	[Category("WeaponStatus")]
	[LegacyNodeCanvas.Task.EventListener("OnCustomEvent")]
	public class EventCondition : ConditionTask
	{
		[SerializeField]
		public EventKey	sendKey;

		protected override string info
		{
			get { return "[" + sendKey.ToString() + "]"; }
		}

		protected override bool OnCheck ()
		{
			// Always false, so the condition passes only through YieldReturn in OnCustomEvent.
			return false;
		}

		public void OnCustomEvent (string receivedEvent)
		{
			// Matching is by the enum member name as a string. For example, EventKey.Ridy matches
			// "Ridy".
			if (receivedEvent == sendKey.ToString()) {
				YieldReturn(true);
			}
		}
	}
}
