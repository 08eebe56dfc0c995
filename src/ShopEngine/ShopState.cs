/*
 * Wraps the shop's state machine owner. The Is* properties compare the current state name against
 * fixed names. SendEvent forwards a SendKey by its enum name as a custom event that ConditionEvent
 * nodes match.
 */
using UnityEngine;
using LegacyNodeCanvas.StateMachines;
using ShopEngine.Task;


namespace ShopEngine
{
	public class ShopState : MonoBehaviour
	{
		[SerializeField] private FSMOwner owner;

		public bool IsWait { get { return owner.currentStateName == "Wait"; } }
		public bool IsSecret { get { return owner.currentStateName == "Secret"; } }
		public bool IsPhoto { get { return owner.currentStateName == "Photo"; } }
		public bool IsItem { get { return owner.currentStateName == "Item"; } }
		public bool IsMedal { get { return owner.currentStateName == "Medal"; } }

		/// <summary>
		/// Set once the portal (shop list) has been shown.
		/// </summary>
		public bool OpenedPortal { get; set; }

		public void SendEvent(SendKey key)
		{
			owner.SendEvent(key.ToString());
		}
	}

}
