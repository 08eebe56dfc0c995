/*
 * Enables dragging of the picture scroll only while this action runs, and turns it off again in
 * OnStop.
 */
using LegacyNodeCanvas;

namespace WeaponStatus.Task
{
	public class ActionShow : CustomAcrionTask
	{

		protected override string info { get { return "Show"; } }

		protected override void OnExecute ()
		{
			StatusManager.UI.Picture.DragEnable(true);
		}

		protected override void OnStop ()
		{
			StatusManager.UI.Picture.DragEnable(false);
		}

	}
}
