using UnityEngine;
using LegacyNodeCanvas.Variables;

namespace LegacyNodeCanvas.Actions
{
	/// <overview>
	/// Ends an Action after a set amount of time has passed.  Set 'finishStatus' to whatever you want.
	/// </overview>
	[Category("✫ Utility")]
	public class Wait : ActionTask
	{

		public BBFloat waitTime = new BBFloat { value = 1f };
		public Status finishStatus = Status.Success;

		protected override string info
		{
			get
			{ return "Wait " + waitTime + " sec."; }
		}

		protected override void OnUpdate()
		{
			// waitTime is read again every frame, so changing the blackboard value mid-wait moves
			// the end time.
			if (elapsedTime >= waitTime.value)
			{
				// Any finishStatus other than Success ends the action as a failure.
				EndAction(finishStatus == Status.Success ? true : false );
			}
		}
	}
}
