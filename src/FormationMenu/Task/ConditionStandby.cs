/*
 * Holds only when the state machine is outside Standby and the scene is neither enabled nor
 * loading, as after SetEnable(false) cleared both flags.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace FormationMenu.Task
{
	[Category("Maken/FormationMenu")]
	public class ConditionStandby : ConditionTask
    {
        protected override string info { get{ return "Active？"; } }

		protected override bool OnCheck()
        {
            if(FormationMenuManager.State.IsStandby){ return false; }

            return !(
                FormationMenuManager.Scene.IsEnable ||
                FormationMenuManager.Scene.IsLoad
            );
		}
	}
}
