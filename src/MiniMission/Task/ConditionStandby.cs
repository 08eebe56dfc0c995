/*
 * Condition that holds only when the state is not standby and the scene is neither enabled nor
 * loading.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace MiniMission.Task
{
	[Category("Maken/MiniMission")]
	public class ConditionStandby : ConditionTask
	{
		protected override string info { get { return "Active？"; } }

		protected override bool OnCheck()
		{
			if (MiniMissionManager.State.IsStandby)
				return false;
			
			return !(MiniMissionManager.Scene.IsEnable || MiniMissionManager.Scene.IsLoad);
		}
	}
}
