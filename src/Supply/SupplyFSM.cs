/*
 * Wraps the NodeCanvas state machine owner so other code can test the current state by name and
 * read or write the supply_execute blackboard flag, which UIMenu sets and ActionSupply clears.
 */
using UnityEngine;
using NodeCanvas.StateMachines;

namespace Supply
{
    [System.Serializable]
    public class SupplyFSM
    {
        [SerializeField]
        private FSMOwner owner;

        public bool IsStandby
        {
            get { return owner.currentStateName == "Standby"; }
        }

        public bool IsShow
        {
            get { return owner.currentStateName == "Show"; }
        }

        public bool SupplyExecute
        {
            get { return owner.blackboard.GetValue<bool>("supply_execute"); }
            set { owner.blackboard.SetValue("supply_execute", value); }
        }

        public void Clear()
        {
            SupplyExecute = false;
        }
    }
}
