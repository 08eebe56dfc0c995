/*
 * True only when the war room is not in standby and its scene is neither enabled nor loading.
 */
namespace WarRoom.Task
{
	using NodeCanvas.Framework;
	using ParadoxNotion.Design;
	using UnityEngine;

	[Category("Maken/WarRoom")]
	public class ConditionStandby : ConditionTask 
	{
		protected override string info {
			get {
				return "Active？";
			}
		}

		protected override bool OnCheck()
		{
			if(WarRoomManager.State.IsStandby) return false;

			return ! WarRoomManager.Scene.IsEnable && ! WarRoomManager.Scene.IsLoad;
		}
	}
}
