/*
 * Wraps a NodeCanvas FSMOwner so hospital code can test which state is active by name and read or
 * write the blackboard variables that carry the chosen dock, the chosen weapon, the high-speed
 * flag and the dock just filled. State names and blackboard keys are strings that must match the
 * graph asset; with a mismatch the Is properties read false and the accessors miss the variable.
 * SendEvent pushes an EventKey into the graph, where ConditionEvent tasks compare it.
 */
using NodeCanvas.StateMachines;
using UnityEngine;
using Hospital.Task;

namespace Hospital
{
    [System.Serializable]
    public class HospitalFSM
    {
        [SerializeField] private FSMOwner owner;

        public bool IsStandby
        {
            get { return owner.currentStateName == "Standby"; }
        }

        public bool IsBeds
        {
            get { return owner.currentStateName == "Beds"; }
        }

        public bool IsWeapons
        {
            get { return owner.currentStateName == "Weapons"; }
        }
        
        public int DockSequence
        {
            // Dock sequence chosen for the current action; 0 means none, as Clear and
            // ActionRepair.Execute set it.
            get { return owner.blackboard.GetValue<int>("dock_sequence"); }
            set { owner.blackboard.SetValue("dock_sequence", value); }
        }

        public int UserWeaponId
        {
            get { return owner.blackboard.GetValue<int>("user_weapon_id"); }
            set { owner.blackboard.SetValue("user_weapon_id", value); }
        }

        public bool HighSpeed
        {
            get { return owner.blackboard.GetValue<bool>("high_speed"); }
            set { owner.blackboard.SetValue("high_speed", value); }
        }

        /// <summary>
        /// Sequence of the dock a weapon was just placed in by a normal repair; ActionWeapon sets
        /// it back to 0.
        /// </summary>
        public int DryDock
        {
            get { return owner.blackboard.GetValue<int>("dry_dock"); }
            set { owner.blackboard.SetValue("dry_dock", value); }
        }


        public void SendEvent(EventKey key)
        {
            // The event name is empty and the key is the payload, which ConditionEvent compares
            // with its sendKey.
            owner.SendEvent(string.Empty, key);
        }
        
        /// <summary>
        /// Resets all four blackboard values to their defaults; ActionStandby calls this when the
        /// scene goes idle.
        /// </summary>
        public void Clear()
        {
            DockSequence = 0;
            UserWeaponId = 0;
            HighSpeed = false;
            DryDock = 0;
        }
    }
}
