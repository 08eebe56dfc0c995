/*
 * Wraps a NodeCanvas FSM owner in a Unity component so other code can ask which state a player is
 * in and send it typed events. Most state checks compare the owner's current state name with the
 * constants below. The Wait check instead reads a nested FSM named "Battle", which is found lazily
 * the first time it is needed.
 */
using UnityEngine;
using NodeCanvas.StateMachines;

namespace BattleEngine
{
	public class PlayerState : MonoBehaviour
	{
		public Player Player { get; set; }

		[SerializeField]
		private FSMOwner	owner;
		private FSM			battleFSM;
		/// <summary>
		/// Filled by scanning every nested FSM. If several are named "Battle", the last one scanned
		/// is kept. If none is, the field stays null and the scan runs again on each read.
		/// </summary>
		public FSM BattleFSM{
			get{
				if( battleFSM == null ){
					foreach( var fsm in owner.behaviour.GetAllNestedGraphs<FSM>() ){
						if( fsm.name == "Battle" ){
							battleFSM = fsm;
						}
					}
				}
				return battleFSM;
			}
		}

		public const string StateNameReady = "Ready";
		public const string StateNameStandby = "Standby";
		public const string StateNameMove = "Move";
		public const string StateNameVictory = "Victory";
		public const string StateNameDown = "Down";
		public const string StateNameWait = "Wait";

		public bool IsReady { get { return owner.currentStateName == StateNameReady;    } }
		public bool IsStandby { get { return owner.currentStateName == StateNameStandby;  } }
		public bool IsMove { get { return owner.currentStateName == StateNameMove;     } }
		public bool IsVictory { get { return owner.currentStateName == StateNameVictory;  } }
		public bool IsDown { get { return owner.currentStateName == StateNameDown;     } }
		public bool IsWait { get { return BattleFSM.currentStateName == StateNameWait;  } }

		public void SendEvent( PlayerSendKey key ){ owner.SendEvent( new ParadoxNotion.EventData<PlayerSendKey>( null, key ) ); }
	}
}
