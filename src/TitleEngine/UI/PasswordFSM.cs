/*
 * Serializable wrapper that reads and writes the "enable" and "register" bools on an FSMOwner's
 * blackboard. It keeps no local copy, so every read reflects the graph's current value.
 */
using System;
using NodeCanvas.StateMachines;
using UnityEngine;

namespace TitleEngine.UI
{
    [Serializable]
    public class PasswordFSM
    {
        [SerializeField]
        FSMOwner owner;

        public bool Enable
        {
            get { return owner.blackboard.GetValue<bool>("enable"); }
            set { owner.blackboard.SetValue("enable", value); }
        }

        public bool Register
        {
            get { return owner.blackboard.GetValue<bool>("register"); }
            set { owner.blackboard.SetValue("register", value); }
        }
    }
}
