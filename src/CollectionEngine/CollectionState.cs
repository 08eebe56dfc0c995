using UnityEngine;
using Task = CollectionEngine.Task;

namespace CollectionEngine
{
	public class CollectionState : MonoBehaviour
	{
		[SerializeField] LegacyNodeCanvas.StateMachines.FSMOwner owner;

		/// <summary>
		/// Compares against state names in the NodeCanvas graph; renaming a state there breaks
		/// these checks.
		/// </summary>
		public bool IsStandby { get { return owner.currentStateName == "Standby"; } }
		public bool IsWeapon { get { return owner.currentStateName == "Weapon"; } }
		public bool IsJob { get { return owner.currentStateName == "Job"; } }
		public bool IsStorage { get { return owner.currentStateName == "Storage"; } }
		/// <summary>
		/// Set by the depot's reset (StorageAction) for the depot list, which builds its rows again on its next update.
		/// </summary>
		public bool WeaponListUpdate { get; set; }

		public void SendEvent(Task.SendKey key)
		{
			// The enum name is sent as the event string, so it must match the graph's event names.
			owner.SendEvent(key.ToString());
		}
	}
}
