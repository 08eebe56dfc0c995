/*
 * Holds per-agent data for the friend state machine tasks: flags and a counter set from outside,
 * the friend list read from BattleManager on each access, and state checks against the owner FSM's
 * current state name.
 */
using UnityEngine;
using LegacyNodeCanvas.StateMachines;
using BattleEngine.DataAccess.Response;

namespace BattleEngine
{
    public class FriendState : MonoBehaviour
    {
        [SerializeField]
        private FSMOwner owner;
        public FriendList FriendList { get { return BattleManager.Data.Friend; } }
        public bool IsApiEnable { get; set; }
        public bool IsActionEnable { get; set; }
        public int UserId { get; set; }
        public int counter;
        /// <summary>
        /// These checks compare exact state-name strings, so renaming a state in the graph makes
        /// the matching property always false.
        /// </summary>
        public bool IsIdle { get { return owner.currentStateName == "Idle"; } }
        public bool IsSetupState { get { return owner.currentStateName == "Setup"; } }
        public bool IsWaitState { get { return owner.currentStateName == "Wait"; } }
        public bool IsActuateState { get { return owner.currentStateName == "Actuate"; } }
    }
}
