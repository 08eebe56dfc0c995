/*
 * Opens the materia slot panel in equip mode for the weapon id held in shared state; Show is the
 * only step, and because no iterator is set, the action ends on its first update.
 */
using UnityEngine;
using System.Collections;

using Model;


namespace Materia.Task {
    public class ActionReplace : MateriaActionTask {

        public Type type;

        protected override string info {
            get {
                return "Replace" + type.ToString();
            }
        }

        private IEnumerator enumerator;

        protected override void OnExecute() {
            base.OnExecute();

            if (type == Type.Show) {
                ShowReplace();
            }
        }

        protected override void OnUpdate() {
            if (enumerator != null && !enumerator.MoveNext()) {
                enumerator = null;
            }

            if (enumerator == null) {
                EndAction();
            }
        }

        private void ShowReplace() {
            int weaponId = MateriaManager.State.WeaponId;
            UserWeapon uWeapon = MateriaManager.Data.GetUserWeapon(weaponId);
            // An id with no matching owned weapon resets the weapon id to 0 instead of opening the
            // panel.
            if (uWeapon != null) {
                MateriaManager.Front.MateriaSlot.ShowEquip(uWeapon);
            } else {
                MateriaManager.State.WeaponId = 0;
            }
        }

        public enum Type {
            Show,
        }
    }
}
