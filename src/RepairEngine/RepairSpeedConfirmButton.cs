/*
 * Opens the speed-repair confirm for its dock only when the player has at least the dock's emerald
 * cost. It passes the dock to the dialog and OK button, and records on RepairMaker whether the
 * docked weapon is lost.
 */
using Furikuri;
using Nordatro;
using Menu;
using UnityEngine;
using Model;

namespace RepairEngine
{
	public class RepairSpeedConfirmButton : MonoBehaviour
	{
		[SerializeField] RepairDock dock;
		[SerializeField] RepairConfirm confirm;
		[SerializeField] ConfirmOkButton okButton;
		
		public void SetupDock (RepairDock dock)
		{
			this.dock = dock;
		}

		void OnClick ()
		{
			// Equal to the cost is enough.
			if (UserManager.emerald >= dock.Dock.speed_repair_emerald_cost)
			{					
				RepairMaker.Instance.ConfirmEnable (true);
				confirm.Setup (dock);
				okButton.Setup (dock);
				
				// The docked weapon must still be in the shared cache.
				var weapon = DeckManager.userWeapons [dock.weapon.userWeapon.id];
				RepairMaker.Instance.IsLost = weapon.IsLost;
			}
			else
			{				
				// Not enough emerald: only a message is shown, no dialog.
				SceneFront.TryShowMessage("エメラルドが足りません", null);				
			}
		}
	}
}
