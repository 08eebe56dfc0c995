/*
 * Wraps the mini mission state machine owner. It reports whether the current state is Standby or
 * Show, and reads or writes the selected user mini mission id stored on the blackboard under a
 * fixed key.
 */
namespace MiniMission {
	using NodeCanvas.Framework;
	using NodeCanvas.StateMachines;
	using System;
	using UnityEngine;

	[Serializable]
	public class MiniMissionFSM {
		[SerializeField]
		private FSMOwner owner;

		public bool IsStandby {
			get {
				return owner.currentStateName == "Standby";
			}
		}

		public bool IsShow {
			get {
				return owner.currentStateName == "Show";
			}
		}

		public int UserMiniMissionId {
			get {
				return owner.blackboard.GetValue<int>("user_mini_mission_id");
			}
			set {
				owner.blackboard.SetValue("user_mini_mission_id", value);
			}
		}
	}
}
