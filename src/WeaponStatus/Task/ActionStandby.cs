/*
 * Returns the status screen to an idle state. OnExecute hides and resets every UI part and clears
 * the data and assets. OnUpdate ends the action only once StatusManager becomes active again.
 */
using LegacyNodeCanvas;

namespace WeaponStatus.Task
{
	public class ActionStandby : CustomAcrionTask
	{

		protected override string info { get { return "Standby"; } }

		protected override void OnExecute ()
		{
			StatusManager.Instance.SetActive(false);
			StatusManager.UI.AnimatorEnable(false);
			StatusManager.UI.BG.SetActive(false);

			StatusManager.UI.Picture.SetActive(false);
			StatusManager.UI.Picture.Clear();
			
			StatusManager.UI.Header.SetActive(false);
			StatusManager.UI.Header.ColorChanger(false);
			
			StatusManager.UI.Menu.SetActive(false);
			
			StatusManager.UI.Parameter.SetActive(false);
			StatusManager.UI.Parameter.Reset();

			StatusManager.UI.Ridy.SetActive(false);

			// Data and assets are cleared after the UI parts are reset, so nothing is left over
			// for the next weapon shown.
			StatusManager.Data.Clear();
			StatusManager.Asset.Clear();
		}

		protected override void OnUpdate ()
		{
			// Stays in Standby until something elsewhere sets the manager active.
			if (StatusManager.IsActive) {
				EndAction();
			}
		}

	}
}
