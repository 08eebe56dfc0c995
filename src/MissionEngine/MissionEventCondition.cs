/*
 * A condition that never passes by polling and succeeds only when a custom event arrives whose
 * name equals the sendKey enum name.
 */
using UnityEngine;
using LegacyNodeCanvas;
using Nordatro;

namespace MissionEngine
{
	[LegacyNodeCanvas.Task.EventListener(new string[]{"OnCustomEvent"})]
	public class MissionEventCondition : MissionConditionTask
	{
		[SerializeField]
		public MissionSendKey sendKey;
		
		protected override string info { get { return "[" + sendKey.ToString() + "]"; } }
		
		protected override bool OnCheck ()
		{
			return false;
		}
		
		public void OnCustomEvent(string receivedEvent)
		{
			// Compares against the enum's name, so key Finish matches only the event string
			// "Finish".
			if (receivedEvent == sendKey.ToString()) {
				YieldReturn(true);
			}
		}
	}
}
