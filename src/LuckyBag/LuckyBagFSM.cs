/*
 * Wraps a NodeCanvas FSM owner to report whether its current state is named Standby.
 */
namespace LuckyBag
{
	using NodeCanvas.StateMachines;
	using System;
	using UnityEngine;

	[Serializable]
	public class LuckyBagFSM
	{
		[SerializeField]
		private FSMOwner owner;
		public bool IsStandby
		{
			get
			{
				return this.owner.currentStateName == "Standby";
			}
		}
	}
}
