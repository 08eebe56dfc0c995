/*
 * Shared state for the gacha graph tasks on the agent: server groups, user items and slot choices,
 * plus queries on the owner FSM's current state. The PaymentGacha and FreeGacha sub-FSMs are found
 * by name among the owner's nested graphs on first access and cached.
 */
using System.Collections.Generic;
using UnityEngine;
using NodeCanvas.StateMachines;

namespace GachaEngine
{
	public class GachaState : MonoBehaviour
	{
		[SerializeField]
		NodeCanvas.StateMachines.FSMOwner owner;
		[SerializeField]
		int onCenterGroupId = 0;

		FSM paymentFSM = null;
		FSM freeFSM = null;

		List<GachaGroupData> gachaGroups;

		public static string DrawEventKey = "DrawEvent";

		public int OnCenterGroupId
		{
			get { return onCenterGroupId; }
			set { onCenterGroupId = value; }
		}

		public List<GachaGroupData> GachaGroups
		{
			get { return gachaGroups; }
			set {
				// Every group list assignment also calls GachaGroupData.UpdateStartTime.
				gachaGroups = value;
				GachaGroupData.UpdateStartTime();
			}
		}

		public Model.UserItem[] UserItems
		{
			get;
			set;
		}

		/// <summary>
		/// Slot machines and the user's cost items, as loaded by the slot list step.
		/// </summary>
		public Model.SlotMachineList SlotList
		{
			get;
			set;
		}

		/// <summary>
		/// Id of the slot machine picked in the list (0 when none is picked).
		/// </summary>
		public int SlotId
		{
			get;
			set;
		}

		/// <summary>
		/// Number of draws set on the slot machine panel.
		/// </summary>
		public int SlotCount
		{
			get;
			set;
		}

		public FSM PaymentFSM
		{
			get {
				// If no nested FSM has the name, the field stays null and the next access searches
				// again.
				if (paymentFSM == null) {
					SetChildFSM();
				}
				return paymentFSM;
			}
		}

		public FSM FreeFSM
		{
			get {
				if (freeFSM == null) {
					SetChildFSM();
				}
				return freeFSM;
			}
		}

		public bool IsWait
		{
			get { return owner.currentStateName == "Wait"; }
		}

		public bool IsSale
		{
			get { return owner.currentStateName == "Sale"; }
		}

		public bool IsPlan
		{
			// When the owner is inside the nested payment or free FSM, Plan is checked on that
			// nested FSM's current state, otherwise on the owner's own.
			get {
				if (owner.currentStateName == PaymentFSM.name) {
					return PaymentFSM.currentStateName == "Plan";
				} else if (owner.currentStateName == FreeFSM.name) {
					return FreeFSM.currentStateName == "Plan";
				} else {
					return owner.currentStateName == "Plan";
				}
			}
		}

		public string lastStateName
		{
			get { return owner.previousStateName; }
		}

		public void SendEvent(Task.GachaSendKey key)
		{
			owner.SendEvent<Task.GachaSendKey>(null, key);
		}

		void SetChildFSM()
		{
			var fsmList = owner.behaviour.GetAllNestedGraphs<NodeCanvas.StateMachines.FSM>(false);
			foreach (NodeCanvas.StateMachines.FSM fsm in fsmList) {
				// Both names are checked on each graph; with duplicate names the last one found
				// wins.
				if (fsm.name == "PaymentGacha") {
					paymentFSM = fsm;
				}
				if (fsm.name == "FreeGacha") {
					freeFSM = fsm;
				}
			}
		}
	}
}
