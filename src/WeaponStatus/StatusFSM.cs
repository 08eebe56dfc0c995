/*
 * A serializable wrapper around a NodeCanvas FSMOwner for the weapon status screen. It exposes the
 * current state name, typed properties for the slot and material blackboard keys, and event
 * sending. Values written here are the ones the graph's tasks read.
 */
using System;
using UnityEngine;
using NodeCanvas.StateMachines;
using NodeCanvas.Framework;

namespace WeaponStatus
{
    [Serializable]
    public class StatusFSM
    {
        [SerializeField] private FSMOwner owner;

        public string name { get { return owner.currentStateName; } }

        public int SlotNumber
        {
            get { return owner.blackboard.GetValue<int>("slot_number"); }
            set { owner.blackboard.SetValue("slot_number", value); }
        }
        public int SlotRemove
        {
            get { return owner.blackboard.GetValue<int>("slot_remove"); }
            set { owner.blackboard.SetValue("slot_remove", value); }
        }
        public int UserMaterialId
        {
            get { return owner.blackboard.GetValue<int>("user_material_id"); }
            set { owner.blackboard.SetValue("user_material_id", value); }
        }
        public int LockUserMaterialId
        {
            get { return owner.blackboard.GetValue<int>("lock_user_material_id"); }
            set { owner.blackboard.SetValue("lock_user_material_id", value); }
        }
        /// <summary>
        /// The key is sent as the event value, with an empty event name.
        /// </summary>
        public void SendEvent(Task.EventKey key)
        {
            owner.SendEvent(string.Empty, key);
        }
    }
}
