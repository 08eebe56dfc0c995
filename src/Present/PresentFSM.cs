/*
 * Wraps the scene's NodeCanvas state machine owner; standby means the current state name is
 * "Standby".
 */
using UnityEngine;

namespace Present
{
	[System.Serializable]
	public class PresentFSM
	{
		[SerializeField] NodeCanvas.StateMachines.FSMOwner owner;

		public bool IsStandby { get { return this.owner.currentStateName == "Standby"; } }
	}
}
