/*
 * Wraps the NodeCanvas state machine owner that drives the formation screen. It exposes a check
 * for the Standby state and typed access to blackboard variables. Tasks and UI share the current
 * selection through these: the deck index, the 1-based slot being edited for weapon and job, and
 * the chosen weapon or job id. ActionSetup reads a positive id as an entry, a negative id as a
 * removal and zero as no change.
 */
using NodeCanvas.StateMachines;
using System;
using UnityEngine;

namespace Formation
{
    [Serializable]
    public class FormationFSM
    {
        #region member

        [SerializeField]
        private FSMOwner owner;

        #endregion member

        #region public method

        public bool IsStandby
        {
            get
            {
                // The string must match the state's name in the graph exactly.
                return owner.currentStateName == "Standby";
            }
        }

        #region deck
        public int DeckIndex
        {
            get
            {
                // Each key must exist on the graph's blackboard as an int variable for these reads
                // and writes to work.
                return owner.blackboard.GetValue<int>("deck_index");
            }
            set {
                owner.blackboard.SetValue("deck_index", value);
            }
        }
        #endregion deck

        #region weapon
        /// <summary>
        /// Slots are 1-based: tasks index arrays with position - 1, and 0 means no slot is
        /// selected, as OnBack sets it.
        /// </summary>
        public int WeaponPosition {
            get
            {
                return owner.blackboard.GetValue<int>("weapon_position");
            }
            set
            {
                owner.blackboard.SetValue("weapon_position", value);
            }
        }

        public int WeaponId
        {
            get
            {
                return owner.blackboard.GetValue<int>("weapon_id");
            }
            set
            {
                owner.blackboard.SetValue("weapon_id", value);
            }
        }
        #endregion weapon

        #region job
        public int JobPosition
        {
            get
            {
                return owner.blackboard.GetValue<int>("job_position");
            }
            set
            {
                owner.blackboard.SetValue("job_position", value);
            }
        }

        /// <summary>
        /// JobItem writes the clicked job's id here, or -1 from the remove tile.
        /// </summary>
        public int JobId
        {
            get
            {
                return owner.blackboard.GetValue<int>("job_id");
            }
            set
            {
                owner.blackboard.SetValue("job_id", value);
            }
        }
        #endregion job

        #region gemeric
        /// <summary>
        /// Resets slots and ids but leaves DeckIndex alone, so the chosen deck is kept when
        /// returning to the deck view.
        /// </summary>
        public void Clear()
        {
            WeaponPosition = 0;
            WeaponId = 0;
            JobPosition = 0;
            JobId = 0;
        }
        #endregion gemeric

        #endregion public method
    }
}
