using UnityEngine;
using LegacyNodeCanvas.Variables;

namespace LegacyNodeCanvas.Conditions
{
	/// <overview>
	/// This Condition allows the Graph to receive events from other parts of the game.
	/// </overview>
	[Category("✫ Utility")]
	[Description("Check if an event is received and return true for one frame")]
	[Task.EventListener("OnCustomEvent")]
	public class CheckEvent : ConditionTask {


        [RequiredField]
		public BBString eventName;

        protected override string info
        {
            get { return "[" + eventName + "]"; }
        }

		/// <summary>
		/// Polling never passes. The condition turns true only when OnCustomEvent yields it.
		/// </summary>
		protected override bool OnCheck()
		{			
			return false;
		}

		public void OnCustomEvent(string receivedEvent)
		{
			// Only an exact, case-sensitive match with the event name counts.
			if (receivedEvent == eventName.value)
			{
				YieldReturn(true);
			}
		}
	}
}
