/*
 * Wraps a NodeCanvas FSMOwner and exposes its blackboard variables as typed int properties, so the
 * fusion tasks share the chosen weapon, material, slot and recipe through the state machine. Every
 * read and write goes straight to the blackboard by key name, so these keys must match the
 * variables defined on the graph. SendEvent forwards task event keys to drive state transitions.
 */
using System;
using UnityEngine;

namespace Materia
{
    [Serializable]
    public class MateriaFSM
    {
        [SerializeField]
        private NodeCanvas.StateMachines.FSMOwner owner;

        /// <summary>
        /// True only while the owner's current state is named exactly "Standby".
        /// </summary>
        public bool IsStandby { get { return owner.currentStateName == "Standby"; } }

        public int WeaponId
        {
            get
            {
                // The key string must match the blackboard variable name; the other properties
                // follow the same pattern with their own keys.
                return owner.blackboard.GetValue<int>("weapon_id");
            }

            set
            {
                owner.blackboard.SetValue("weapon_id", value);
            }
        }

        public int UserMaterialId
        {
            get
            {
                return owner.blackboard.GetValue<int>("user_material_id");
            }

            set
            {
                owner.blackboard.SetValue("user_material_id", value);
            }
        }

        public int LockUserMateriaId
        {
            get
            {
                return owner.blackboard.GetValue<int>("lock_user_material_id");
            }

            set
            {
                owner.blackboard.SetValue("lock_user_material_id", value);
            }
        }

        public int SlotNumber
        {
            get
            {
                return owner.blackboard.GetValue<int>("slot_number");
            }

            set
            {
                owner.blackboard.SetValue("slot_number", value);
            }
        }

        public int SlotRemove
        {
            get
            {
                return owner.blackboard.GetValue<int>("slot_remove");
            }

            set
            {
                owner.blackboard.SetValue("slot_remove", value);
            }
        }

        public int RecipeId
        {
            get
            {
                return owner.blackboard.GetValue<int>("recipe_id");
            }

            set
            {
                owner.blackboard.SetValue("recipe_id", value);
            }
        }

        /// <summary>
        /// Zeroes five of the six blackboard values; SlotRemove keeps whatever it held.
        /// </summary>
        public void Clear()
        {
            WeaponId = 0;
            UserMaterialId = 0;
            LockUserMateriaId = 0;
            SlotNumber = 0;
            RecipeId = 0;
        }

        public void SendEvent(Task.EventKey key)
        {
            // Forwards the key to the owner with an empty string as the first argument.
            owner.SendEvent(string.Empty, key);
        }
    }
}
