/*
 * Action for the weapon list: it re-sorts the weapon data, then refreshes the list if it is
 * already shown, or hides the beds and builds the list. It also resets DryDock, so the dock-entry
 * marker from a normal repair is not carried over.
 */
using Nordatro;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Hospital.Task
{
    public class ActionWeapon : HospitalActionTask
    {
        protected override string info
        {
            get { return "Weapons"; }
        }

        protected override void OnExecute()
        {
            // ソートが更新されているかもしれない
            HospitalManager.Data.UpdateSortData();
            
            // An active list only needs a refresh; otherwise the beds are hidden and the list runs
            // Setup.
            if (HospitalManager.UI.Weapons.IsActive)
            {
                HospitalManager.UI.Weapons.Refresh();
            }
            else
            {
                HospitalManager.UI.Beds.SetActive(false);
                HospitalManager.UI.Weapons.SetActive(true);
                HospitalManager.UI.Weapons.Setup();
            }
            
            HospitalManager.State.DryDock = 0;
            
            
        }
    }
}
