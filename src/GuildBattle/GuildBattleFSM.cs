/*
 * Wraps a NodeCanvas FSMOwner. IsStandby reports whether its current state is named Standby, and
 * InBattle reads and writes the in_battle blackboard variable.
 */
using System;
using UnityEngine;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;

namespace GuildBattle
{
	using Model;

	[Serializable]
	public class GuildBattleFSM
	{
		public bool IsStandby
		{
			get { return owner.currentStateName == "Standby"; }
		}

		public bool InBattle
		{
			get { return owner.blackboard.GetValue<bool>("in_battle"); }
			set { owner.blackboard.SetValue("in_battle", value); }
		}

		#region Component

		[SerializeField]
		FSMOwner owner = null;

		#endregion Component
	}
}
