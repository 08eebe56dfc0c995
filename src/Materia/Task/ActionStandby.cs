/*
 * Puts the materia scene into an idle state: OnExecute hides every UI panel and front window,
 * clears cached data and assets, and stops voice playback. The action ends once the scene reports
 * it is loading. The active flag marks that the scene has been shown since the last standby, and
 * only in that case are the back key and a UI hide key reset.
 */
using UnityEngine;

using Nordatro;
using Global;


namespace Materia.Task {
    public class ActionStandby : MateriaActionTask {

        protected override string info {
            get {
                return "Standby";
            }
        }

        /// <summary>
        /// False on the first standby; OnStop sets it, so a later standby knows it is leaving a
        /// scene that was active.
        /// </summary>
        private bool active = false;

        protected override void OnExecute() {
            base.OnExecute();

            MateriaManager.UI.SetActive(false);
            MateriaManager.UI.EnableBackground(false);

            MateriaManager.UI.Menu.SetActive(false);
            MateriaManager.UI.Menu.EnablePathName(false);
            MateriaManager.UI.MateriaTop.SetActive(false);
            MateriaManager.UI.MateriaList.SetActive(false);
            MateriaManager.UI.WeaponList.SetActive(false);
            MateriaManager.UI.RecipeList.SetActive(false);
            MateriaManager.UI.MateriaFusion.SetActive(false);
            MateriaManager.Front.SetActive(false);

            MateriaManager.Front.MateriaSort.SetActive(false);
            MateriaManager.Front.MateriaSlot.SetActive(false);
            MateriaManager.Front.WeaponSort.SetActive(false);
            MateriaManager.Front.RecipeSort.SetActive(false);
            MateriaManager.Front.EquipMessage.SetActive(false);
            MateriaManager.Front.RecipeConfirm.SetActive(false);
            MateriaManager.Front.RecipeCreation.SetActive(false);
            MateriaManager.Front.GrindConfirm.SetActive(false);
            MateriaManager.Front.GrindItemList.SetActive(false);
            MateriaManager.Front.GrindResult.SetActive(false);
            MateriaManager.Front.FusionConfirm.SetActive(false);
            MateriaManager.Front.FusionResult.SetActive(false);

            MateriaManager.Data.Clear();
            MateriaManager.Asset.Clear();
            MateriaManager.StopVoice(0.5f);

            if (active) {
                MateriaManager.BackKey = SceneSendKey.FormationMenu;
                SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager => {
                    manager.ResetHideKey(Global.UI.HideKey.MateriaFusion);
                });
            }
            active = false;
        }

        protected override void OnUpdate() {
            if (MateriaManager.Scene.IsLoad) {
                EndAction();
            }
        }

        /// <summary>
        /// Re-enables the root UI and front containers so later tasks can show their panels; the
        /// child panels stay hidden until a task turns them on.
        /// </summary>
        protected override void OnStop() {
            active = true;

            MateriaManager.UI.SetActive(true);
            MateriaManager.Front.SetActive(true);

        }
    }
}
