/*
 * Drives picking a weapon and equipping materia onto it as a task whose Type field selects loading
 * the weapon list, showing it, or equipping. Load and Equip run iterators that OnUpdate advances
 * once per update before ending the action. Show sets up the list synchronously and ends on the
 * first update. Equip reads the weapon and material ids from shared state, asks for confirmation
 * and calls the server; it then hides the slot window and clears both ids and the slot number.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Nordatro;
using Global;
using Model;


namespace Materia.Task {
    public class ActionWeapon : MateriaActionTask {

        public Type type;

        protected override string info {
            get {
                return "Weapon" + type.ToString();
            }
        }

        private IEnumerator enumerator;

        protected override void OnExecute() {
            base.OnExecute();

            if (type == Type.Load) {
                SceneFront.TryShowLoading();
                enumerator = LoadWeapon();
            }
            if (type == Type.Show) {
                ShowWeapon();
            }
            if (type == Type.Equip) {
                enumerator = EquipWeapon();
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
            if (type == Type.Load || type == Type.Equip) {
                SceneFront.TryShowLoading(false);
            }
        }

        /// <summary>
        /// Back unwinds one level at a time: a chosen material is cleared first; otherwise a scene
        /// entered from formation is left through the back key, and anything else returns to the
        /// top menu.
        /// </summary>
        protected override void OnBack() {
            if (type == Type.Show) {
                if (0 < MateriaManager.State.UserMaterialId) {
                    MateriaManager.State.UserMaterialId = 0;
                } else if (MateriaManager.BackKey == SceneSendKey.Formation) {
                    SceneManager.TrySendEvent(MateriaManager.BackKey);
                } else {
                    MateriaManager.State.SendEvent(EventKey.MateriaTop);
                }
            }
        }

        private IEnumerator LoadWeapon() {
            MateriaManager.UI.MateriaTop.Hide();

            // Only weapons are fetched here, and only when they are not already loaded; the list
            // opens after the top menu finishes hiding.
            if (!MateriaManager.Data.UserWeaponLoaded) {
                UserWeaponList list = null;
                ApiCall.GetUserWeaponsWithDepotStored(res => list = res);
                while (list == null) {
                    yield return null;
                }
                MateriaManager.Data.SetUserWeapon(list);
            }

            while (MateriaManager.UI.MateriaTop.IsActive) {
                yield return null;
            }

            MateriaManager.UI.WeaponList.SetActive(true);
            MateriaManager.UI.WeaponList.Setup();
        }

        private void ShowWeapon() {
            MateriaManager.UI.MateriaList.SetActive(false);
            MateriaManager.UI.Menu.EnablePathName(true, "記憶結晶装備");
            MateriaManager.UI.WeaponList.SetActive(true);
            MateriaManager.UI.WeaponList.Refresh();

            SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager => {
                manager.HeaderText.ShowPubArea();
            });
        }

        private IEnumerator EquipWeapon() {
            int weaponId = MateriaManager.State.WeaponId;
            int uMaterialId = MateriaManager.State.UserMaterialId;
            UserWeapon uWeapon = MateriaManager.Data.GetUserWeapon(weaponId);
            UserMaterial uMateria = MateriaManager.Data.GetUserMaterial(uMaterialId);
            // If either id no longer resolves, only the slot number is reset and nothing is sent.
            if (uWeapon == null || uMateria == null) {
                MateriaManager.State.SlotNumber = 0;
                yield break;
            }

            string message = string.Empty;
            // A material already equipped on a weapon gets that weapon's name in front of the
            // question.
            UserWeapon eqUserWeapon = MateriaManager.Data.GetEquipUserWeapon(uMaterialId);
            if (eqUserWeapon != null) {
                Weapon eqWeapon = eqUserWeapon.TryGetWeapon();
                message += eqWeapon.name + "が\n装備中の\n";
            }
            Model.Material materia = uMateria.Material();
            message += "「" + materia.name + "」を\n装備しますか？";

            // -1 means pending; the dialog callback sets 1 for yes and 0 for no.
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
                // Unlike the equip step in the slot task, success here also hides the slot window
                // and clears the weapon id.
                MateriaManager.Front.MateriaSlot.HideWindow();
                MateriaManager.State.WeaponId = 0;
                MateriaManager.State.UserMaterialId = 0;
                MateriaManager.State.SlotNumber = 0;
            } else {
                // Cancel keeps the chosen weapon and material ids and clears only the slot number.
                MateriaManager.State.SlotNumber = 0;
            }
        }

        public enum Type {
            Load,
            Show,
            Equip,
        }
    }
}
