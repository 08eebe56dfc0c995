/*
 * Hides the menu UI on entry and finishes once LoadStart has set IsLoad.
 */
using UnityEngine;
using NodeCanvas.Framework;

namespace FormationMenu.Task
{
	public class ActionStandby : FormationMenuActionTask
	{
        protected override string info { get{ return "Standby"; } }

		protected override void OnExecute()
        {
            FormationMenuManager.UI.SetActive(false);
		}
        protected override void OnUpdate()
        {
            if(FormationMenuManager.Scene.IsLoad)
            {
                EndAction();
            }
        }
	}
}
