/*
 * Wraps a NodeCanvas FSM owner so item tasks can check whether it is in the Standby state, share
 * five integer selections through its blackboard under fixed keys, and raise events that
 * ConditionEvent tasks wait on. Clear sets every selection back to zero, the value the tasks write
 * back on cancel.
 */
using UnityEngine;
using NodeCanvas.StateMachines;
using Item.Task;

namespace Item {
	[System.Serializable]
	public class ItemFSM {
		[SerializeField] FSMOwner owner;
		
		public bool IsStandby {
			get {
				// The string must match the state's name in the FSM graph, and ConditionStandby
				// relies on this check.
				return owner.currentStateName == "Standby";
			}
		}
		
		public int UserWeaponId {
			get {
				return owner.blackboard.GetValue<int>("user_weapon_id");
			}
			set {
				owner.blackboard.SetValue("user_weapon_id", value);
			}
		}
		
		public int UseQuantity {
			get {
				return owner.blackboard.GetValue<int>("use_quantity");
			}
			set {
				owner.blackboard.SetValue("use_quantity", value);
			}
		}
		
		public int UseItemId {
			get {
				return owner.blackboard.GetValue<int>("use_item_id");
			}
			set {
				owner.blackboard.SetValue("use_item_id", value);
			}
		}
		
		public int GenQuantity {
			get {
				return owner.blackboard.GetValue<int>("gen_quantity");
			}
			set {
				owner.blackboard.SetValue("gen_quantity", value);
			}
		}
		
		public int GenItemId {
			get {
				return owner.blackboard.GetValue<int>("gen_item_id");
			}
			set {
				owner.blackboard.SetValue("gen_item_id", value);
			}
		}

		public void SendEvent(EventKey key) {
			// The event name is empty, so receivers match on the key value alone.
			owner.SendEvent<EventKey>(string.Empty, key);
		}
		
		public void Clear() {
			UserWeaponId = 0;
			UseQuantity = 0;
			UseItemId = 0;
			GenQuantity = 0;
			GenItemId = 0;
		}
	}
}
