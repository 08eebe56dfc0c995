/*
 * Runs the owned-materia list as a task whose Type field selects loading, showing, or toggling
 * protection on one item. Load and Lock build an iterator that OnUpdate steps once per update
 * before ending the action. Show sets up the list and header synchronously and ends on the first
 * update. Lock reads the target id from shared state, flips protection on the server, mirrors the
 * change in local data, and clears the id when its popup closes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Nordatro;
using Global;
using Model;


namespace Materia.Task {
    public class ActionMateria : MateriaActionTask {

        public Type type;

        protected override string info {
            get {
                return "Materia" + type.ToString();
            }
        }

        private IEnumerator enumerator;

        protected override void OnExecute() {
            base.OnExecute();

            if (type == Type.Load) {
                SceneFront.TryShowLoading();
                enumerator = LoadMateria();
            }
            if (type == Type.Show) {
                ShowMateria();
            }
            if (type == Type.Lock) {
                SceneFront.TryShowLoading();
                enumerator = LockMateria();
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
            if (type == Type.Load || type == Type.Lock) {
                SceneFront.TryShowLoading(false);
            }
        }

        protected override void OnBack() {
            if (type == Type.Show) {
                // With a slot number set, back clears it first; only when it is already 0 does
                // back return to the top menu.
                if (0 < MateriaManager.State.SlotNumber) {
                    MateriaManager.State.SlotNumber = 0;
                } else {
                    MateriaManager.State.SendEvent(EventKey.MateriaTop);
                }
            }
        }

        /// <summary>
        /// Each list is requested only if it is not loaded yet, then the list opens in normal mode
        /// once the top menu has hidden.
        /// </summary>
        private IEnumerator LoadMateria() {
            MateriaManager.UI.MateriaTop.Hide();

            if (!MateriaManager.Data.UserMaterialLoaded) {
                UserMaterialList list = null;
                ApiCall.GetUserMaterials(res => list = res);
                while (list == null) {
                    yield return null;
                }
                MateriaManager.Data.SetMateriaList(list);
            }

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

            MateriaManager.UI.MateriaList.SetActive(true);
            MateriaManager.UI.MateriaList.Setup(MateriaListType.Normal);
        }

        private void ShowMateria() {
            MateriaManager.UI.WeaponList.SetActive(false);
            MateriaManager.UI.Menu.EnablePathName(true, "記憶結晶一覧");
            MateriaManager.UI.MateriaList.SetActive(true);
            MateriaManager.UI.MateriaList.Refresh();

            SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager => {
                MateriaData data = MateriaManager.Data;
                string tips = "所持している記憶結晶の一覧です\n【所持数 / 最大数】 {0} / {1}";
                // Fills the two placeholders with the owned count and the maximum, e.g. 12 owned
                // of 200 gives 12 and 200.
                manager.HeaderText.SetTips(string.Format(tips, data.MateriaQuantity, data.MateriaMaxQuantity));
            });
        }

        private IEnumerator LockMateria() {
            int id = MateriaManager.State.LockUserMateriaId;
            UserMaterial uMateria = MateriaManager.Data.GetUserMaterial(id);
            // An id with no matching material clears the lock target and ends the step without any
            // server call.
            if (uMateria == null) {
                MateriaManager.State.LockUserMateriaId = 0;
                yield break;
            }

            // The request sends the opposite of the current flag, so a protected item becomes
            // unprotected and an unprotected one becomes protected.
            bool value = !uMateria.protect;
            bool isApi = true;
            // The response is ignored; the callback only clears the busy flag that the loop waits
            // on.
            ApiCall.ProtectMaterial(id, value, _ => isApi = false);
            while (isApi) {
                yield return null;
            }

            List<int> selectIds = MateriaManager.Data.SelectUserMateriaIds;
            int index = selectIds.FindDataIndex(i => i == id);
            // When protection is switched on, the id is dropped from the current selection if it
            // is there; switching protection off leaves the selection unchanged.
            if (0 <= index) {
                if (value) {
                    selectIds.RemoveAt(index);
                }
            }

            MateriaManager.Data.ChangeMateriaData(id, um => um.protect = value);

            string message = value ? "「{0}」を\n保護しました！" : "「{0}」の\n保護をやめました！";
            message = string.Format(message, uMateria.Material().name);
            MateriaManager.Front.PopupMessage.Show("記憶結晶保護", message, LockClose);
        }

        private void LockClose() {
            MateriaManager.State.LockUserMateriaId = 0;
        }

        public enum Type {
            Load,
            Show,
            Lock,
        }
    }
}
