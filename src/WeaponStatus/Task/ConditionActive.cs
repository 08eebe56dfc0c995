/*
 * Reports true while the manager is inactive, but never while the graph is already in Standby or
 * Close.
 */
using LegacyNodeCanvas;

namespace WeaponStatus.Task
{
	[Category("WeaponStatus")]
	public class ConditionActive : ConditionTask
	{

		protected override string info
		{
			get { return "Active?"; }
		}

		protected override bool OnCheck ()
		{
			string currentStateName = StatusManager.FSM.currentStateName;
			// Returning false here keeps the condition from firing again once the graph is already
			// heading to or sitting in an idle state.
			if (currentStateName == "Standby" || currentStateName == "Close") { return false; } 

			return ! StatusManager.IsActive;
		}

	}
}
