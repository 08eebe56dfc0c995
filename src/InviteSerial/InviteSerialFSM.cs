/*
 * Wraps a NodeCanvas FSMOwner so other code can test the current state by name. It also reads and
 * writes the selected serial id, which is kept on the owner's blackboard under "invite_serial_id".
 */
using System;
using UnityEngine;
using NodeCanvas.StateMachines;

namespace InviteSerial
{
    [Serializable]
    public class InviteSerialFSM
    {
        [SerializeField]
        private FSMOwner owner = null;


        public bool IsStandby
        {
            get { return owner.currentStateName == "Standby"; }
        }

        public bool IsShow
        {
            get { return owner.currentStateName == "Show"; }
        }

        public bool IsConfirm
        {
            get { return owner.currentStateName == "Confirm"; }
        }

        public int InviteSerialId
        {
            get { return owner.blackboard.GetValue<int>("invite_serial_id"); }
            set { owner.blackboard.SetValue("invite_serial_id", value); }
        }

        /// <summary>
        /// Sets the blackboard id back to 0, the same value UIMenu.OnBack writes when leaving
        /// Confirm.
        /// </summary>
        public void Clear()
        {
            InviteSerialId = 0;
        }
    }
}
