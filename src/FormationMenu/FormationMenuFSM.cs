/*
 * Wraps the NodeCanvas state machine owner and reports whether its current state is named Standby.
 */
using UnityEngine;
using NodeCanvas.StateMachines;

namespace FormationMenu
{
    [System.Serializable]
    public class FormationMenuFSM
    {
        [SerializeField]
        FSMOwner owner  = null;
        
        
        public bool IsStandby{ get{ return owner.currentStateName == "Standby"; } }
    }
}
