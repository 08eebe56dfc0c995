/*
 * Wraps the scene's state machine owner. It exposes the current weapon and two ticket amounts as
 * blackboard variables and forwards EventKey values as events. The variable names here must match
 * those defined on the blackboard.
 */
using System;
using UnityEngine;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using ParadoxNotion;
using Poll.Task;

namespace Poll
{
	[Serializable]
	public class PollFSM
	{
		[SerializeField]
		private FSMOwner owner;


		// Properties
		public bool IsStandby {
			get { return owner.currentStateName == "Standby"; }
		}
			
		public int WeaponId {
			get { return owner.blackboard.GetValue<int>("weapon_id"); }
			set { owner.blackboard.SetValue("weapon_id", value); }
		}

		public int Ticket1 {
			get { return owner.blackboard.GetValue<int>("ticket1"); }
			set { owner.blackboard.SetValue("ticket1", value); }
		}

		public int Ticket2 {
			get { return owner.blackboard.GetValue<int>("ticket2"); }
			set { owner.blackboard.SetValue("ticket2", value); }
		}

		public void SendEvent(EventKey key)
		{
			// The event name is empty, so receivers match on the EventKey value.
			owner.SendEvent<EventKey>(string.Empty, key);
		}

		public void Clear()
		{
			WeaponId = 0;
			Ticket1 = 0;
			Ticket2 = 0;
		}
	}
}
