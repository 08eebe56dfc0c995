/*
 * Wraps an FSM owner for the area battle flow. It answers which state is current by comparing
 * state names, sends typed event keys to the owner, and remembers one key that PreviousEvent can
 * resend to go back.
 */
using UnityEngine;
using NodeCanvas.StateMachines;

namespace AreaBattle
{
	[System.Serializable]
	public class AreaBattleFSM
	{
		[SerializeField]
		private FSMOwner owner;

		[SerializeField]
		private Task.EventKey previousKey;

		public bool IsStandby
		{
			get { return owner.currentStateName == "Standby"; }
		}

		public bool IsTop
		{
			get { return owner.currentStateName == "TopView"; }
		}

		public bool IsFirstRank
		{
			get { return owner.currentStateName == "FirstRank"; }
		}

		public bool IsTotalRank
		{
			get { return owner.currentStateName == "TotalRank"; }
		}

		public bool IsAreaRank
		{
			get { return owner.currentStateName == "AreaRank"; }
		}

		public bool IsPreviousRankMatch
		{
			get { return owner.previousStateName == "RankMatchView"; }
		}

		public void SetPreviousKey(Task.EventKey key)
		{
			previousKey = key;
		}

		public void PreviousEvent()
		{
			// A default key means none has been set, so PreviousEvent does nothing.
			if (default(AreaBattle.Task.EventKey) != previousKey)
			{
				SendEvent(previousKey);
			}
		}

		public void SendEvent(AreaBattle.Task.EventKey key)
		{
			owner.SendEvent<AreaBattle.Task.EventKey>(null, key);
		}
	}
}
