/*
 * Drives the crush flow for owned materia as a task whose Type field picks one of four steps:
 * loading data, showing the selection list, asking the server for a confirmation preview, and
 * carrying out the crush. Steps with server work build an iterator in OnExecute. OnUpdate advances
 * that iterator by one step per update until it finishes, then ends the action; Select sets no
 * iterator, so it ends on its first update. The confirm and result dialogs hand control back by
 * sending state events from their close callbacks, and the selected ids are read from and cleared
 * in the shared materia data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Nordatro;
using Global;
using Model;


namespace Materia.Task {
    public class ActionGrind : MateriaActionTask {

        /// <summary>
        /// Set per task instance; it decides which branch OnExecute runs, whether OnStop hides the
        /// loading overlay, and whether back input is handled.
        /// </summary>
        public Type type;

        protected override string info {
            get {
                return "Grind" + type.ToString(); ;
            }
        }

        /// <summary>
        /// Pending work for the current step; null means nothing is left to run, so OnUpdate ends
        /// the action.
        /// </summary>
        private IEnumerator enumerator;

        protected override void OnExecute() {
            base.OnExecute();

            if (type == Type.Load) {
                SceneFront.TryShowLoading();
                enumerator = LoadGrind();
            }
            if (type == Type.Select) {
                SelectGrind();
            }
            if (type == Type.Confirm) {
                SceneFront.TryShowLoading();
                enumerator = ConfirmGrind();
            }
            if (type == Type.Execute) {
                SceneFront.TryShowLoading();
                enumerator = ExecuteGrind();
            }
        }

        protected override void OnUpdate() {
            // MoveNext returns false once the iterator has run to its end, so clearing the field
            // here lets the same update end the action.
            if (enumerator != null && !enumerator.MoveNext()) {
                enumerator = null;
            }

            if (enumerator == null) {
                EndAction();
            }
        }

        protected override void OnStop() {
            if (type == Type.Load || type == Type.Confirm || type == Type.Execute) {
                SceneFront.TryShowLoading(false);
            }
        }

        protected override void OnBack() {
            if (type == Type.Select) {
                MateriaManager.State.SendEvent(EventKey.MateriaTop);
            }
        }

        /// <summary>
        /// Fetches materials and weapons only when the shared data has not loaded them yet, then
        /// waits for the top menu to finish hiding before showing the list in grind mode.
        /// </summary>
        private IEnumerator LoadGrind() {
            MateriaManager.UI.MateriaTop.Hide();

            if (!MateriaManager.Data.UserMaterialLoaded) {
                UserMaterialList list = null;
                ApiCall.GetUserMaterials(res => list = res);
                // The callback stores the response, so this loop yields every update until a
                // non-null list arrives.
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
            MateriaManager.UI.MateriaList.Setup(MateriaListType.Grind);
        }

        private void SelectGrind() {
            SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager => {
                manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.MateriaGrind);
            });
            MateriaManager.UI.Menu.EnablePathName(true, "記憶結晶 粉砕");
            MateriaManager.UI.MateriaList.SetActive(true);
            MateriaManager.UI.MateriaList.Refresh();
        }

        private IEnumerator ConfirmGrind() {
            List<int> ids = MateriaManager.Data.SelectUserMateriaIds;
            MaterialCrushConfirmResult result = null;
            ApiCall.ConfirmCrushMaterials(ids.ToArray(), res => result = res);
            while (result == null) {
                yield return null;
            }
            MateriaManager.Front.GrindConfirm.Show(result, ConfirmClose);
        }

        private void ConfirmClose(bool value) {
            if (value) {
                MateriaManager.State.SendEvent(EventKey.GrindExecute);
            } else {
                MateriaManager.State.SendEvent(EventKey.GrindClose);
            }
        }

        private IEnumerator ExecuteGrind() {
            List<int> ids = MateriaManager.Data.SelectUserMateriaIds;
            MaterialCrushResult result = null;
            ApiCall.CrushMaterials(ids.ToArray(), res => result = res);
            while (result == null) {
                yield return null;
            }
            MateriaManager.Data.CrushMaterials(result);
            // Emptying the selection after the crush keeps the crushed ids out of the next
            // selection.
            MateriaManager.Data.SelectUserMateriaIds.Clear();
            MateriaManager.Front.GrindResult.Show(result, ResultClose);
        }

        private void ResultClose() {
            MateriaManager.State.SendEvent(EventKey.GrindClose);
        }

        public enum Type {
            Load,
            Select,
            Confirm,
            Execute,
        }
    }
}
