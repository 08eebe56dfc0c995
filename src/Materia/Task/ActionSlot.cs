/*
 * Manages materia in a weapon's slots as a task whose Type field selects showing the slot panel,
 * removing one materia, equipping one, or clearing every slot. Remove, Equip and Clear are
 * iterators that OnUpdate advances once per update. Each waits on a yes/no dialog and shows the
 * loading overlay only after the player confirms; OnStop hides it again. Targets come from shared
 * state (weapon id, slot number to remove, chosen material id), and each step resets the ids it
 * consumed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Nordatro;
using Global;
using Model;


namespace Materia.Task {
    public class ActionSlot : MateriaActionTask {

        public Type type;

        protected override string info {
            get {
                return "Slot" + type.ToString();
            }
        }

        private IEnumerator enumerator;

        protected override void OnExecute() {
            if (type == Type.Show) {
                ShowSlot();
            }
            if (type == Type.Remove) {
                enumerator = RemoveSlot();
            }
            if (type == Type.Equip) {
                enumerator = EquipSlot();
            }
            if (type == Type.Clear) {
                enumerator = ClearSlot();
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

        protected override void OnStop() {
            if (type == Type.Remove || type == Type.Equip || type == Type.Clear) {
                SceneFront.TryShowLoading(false);
            }
        }

        private void ShowSlot() {
            int weaponId = MateriaManager.State.WeaponId;
            UserWeapon uWeapon = MateriaManager.Data.GetUserWeapon(weaponId);
            if (uWeapon != null) {
                MateriaManager.Front.MateriaSlot.ShowSelect(uWeapon);
            } else {
                MateriaManager.State.WeaponId = 0;
            }
        }

        private IEnumerator RemoveSlot() {
            UserWeapon uWeapon = MateriaManager.Data.GetUserWeapon(MateriaManager.State.WeaponId);
            UserMaterial uMateria = null;
            if (uWeapon != null) {
                int number = MateriaManager.State.SlotRemove;
                // SlotRemove holds a one-based slot number, so slot 1 reads index 0 of the
                // weapon's materials list.
                uMateria = uWeapon.user_materials.TryFindIndex(number - 1);
            }
            // Covers both a missing weapon and an empty or unknown slot: the remove request is
            // reset and the step ends.
            if (uMateria == null) {
                MateriaManager.State.SlotRemove = 0;
                yield break;
            }

            Weapon weapon = uWeapon.TryGetWeapon();
            Model.Material materia = uMateria.Material();
            string message = "{0}が\n装備中の\n「{1}」を\n外しますか？";
            message = string.Format(message, weapon.name, materia.name);

            // -1 means the dialog is still open; the callback writes 1 for yes and 0 for no.
            int submit = -1;
            MateriaManager.Front.EquipMessage.Show(materia, "記憶結晶装備変更", message, yes => submit = yes ? 1 : 0);
            while (submit == -1) {
                yield return null;
            }
            if (0 < submit) {
                SceneFront.TryShowLoading();
                bool isApi = true;
                // The server call takes the user weapon's id, while the local update below is
                // keyed by weapon_id.
                ApiCall.RemoveMaterial(uWeapon.id, uMateria.id, _ => isApi = false);
                while (isApi) {
                    yield return null;
                }

                MateriaManager.Data.RemoveMaterial(uWeapon.weapon_id, uMateria.id);
            }
            // Reset whether or not the removal was confirmed.
            MateriaManager.State.SlotRemove = 0;
        }

        private IEnumerator EquipSlot() {
            int weaponId = MateriaManager.State.WeaponId;
            int uMaterialId = MateriaManager.State.UserMaterialId;
            UserWeapon uWeapon = MateriaManager.Data.GetUserWeapon(weaponId);
            UserMaterial uMateria = MateriaManager.Data.GetUserMaterial(uMaterialId);
            if (uWeapon == null || uMateria == null) {
                MateriaManager.State.UserMaterialId = 0;
                yield break;
            }

            string message = string.Empty;
            // If the material is already equipped on a weapon, the prompt names that weapon first,
            // then asks about the material.
            UserWeapon eqUserWeapon = MateriaManager.Data.GetEquipUserWeapon(uMaterialId);
            if (eqUserWeapon != null) {
                Weapon eqWeapon = eqUserWeapon.TryGetWeapon();
                message += eqWeapon.name + "が\n装備中の\n";
            }
            Model.Material materia = uMateria.Material();
            message += "「" + materia.name + "」を\n装備しますか？";

            int submit = -1;
            MateriaManager.Front.EquipMessage.Show(materia, "記憶結晶装備変更", message, yes => submit = yes ? 1 : 0);
            while (submit == -1) {
                yield return null;
            }
            if (0 < submit) {
                SceneFront.TryShowLoading();
                bool isAPi = true;
                ApiCall.EquipMaterial(uWeapon.id, uMateria.id, _ => isAPi = false);
                while (isAPi) {
                    yield return null;
                }

                MateriaManager.Data.EquipMaterial(uWeapon.weapon_id, uMateria.id);
                // On success both the slot number and the material id are cleared but the weapon
                // id is kept; on cancel only the material id is cleared.
                MateriaManager.State.SlotNumber = 0;
                MateriaManager.State.UserMaterialId = 0;
            } else {
                MateriaManager.State.UserMaterialId = 0;
            }
        }

        private IEnumerator ClearSlot() {
            string form = "現在装備中の記憶結晶を\n全て外してよろしいですか？\n\n対象の魔剣　　：全て\n対象の記憶結晶：全て";

            int submit = -1;
            // Asks once for all weapons and all materia; yes removes every equipped materia on the
            // server and resets the local weapon data, while no changes nothing.
            MateriaManager.Front.PopupMessage.Show("", form, yes => submit = yes ? 1 : 0);
            while (submit == -1) {
                yield return null;
            }
            if (0 < submit) {
                SceneFront.TryShowLoading();
                bool isApi = true;
                ApiCall.RemoveAllMaterials(_ => isApi = false);
                while (isApi) {
                    yield return null;
                }

                MateriaManager.Data.ResetWeaponMateria();
            }
        }

        public enum Type {
            Show,
            Remove,
            Equip,
            Clear,
        }
    }
}
