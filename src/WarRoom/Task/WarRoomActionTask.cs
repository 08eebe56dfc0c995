/*
 * Each war room action registers its OnBack as the global back action when it starts; by default
 * that does nothing.
 */
namespace WarRoom.Task
{
	using NodeCanvas.Framework;
	using ParadoxNotion.Design;
	using UnityEngine;

	[Category("Maken/WarRoom")]
	public abstract class WarRoomActionTask : ActionTask 
	{
		/// <summary>
		/// Subclasses that override OnExecute must call this base method, or back presses keep the
		/// previous task's handler.
		/// </summary>
		protected override void OnExecute()
		{
			Global.UI.BackAction.Set(OnBack);
		}

		protected virtual void OnBack(){}
	}
}
