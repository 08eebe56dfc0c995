/*
 * Idle state of the formation graph. On entry it hides both canvases and every panel inside them.
 * It then resets the selection, the sort settings and the loaded textures. It ends once a new load
 * has started, and on stop turns the two canvases back on while the inner panels stay hidden until
 * later tasks show them.
 */
using Nordatro;

namespace Formation.Task
{
    public class ActionStandby : FormationActionTask
    {
        protected override string info
        {
            get
            {
                return "Standby";
            }
        }

        protected override void OnExecute()
        {
            base.OnExecute();

            FormationManager.UI.SetActive(false);
            // Inner panels are hidden one by one because they keep their own active state when
            // OnStop turns the canvases back on.
            FormationManager.UI.Menu.SetActive(false);
            FormationManager.UI.Party.SetActive(false);

            FormationManager.Front.SetActive(false);
            FormationManager.Front.Menu.SetActive(false);
            FormationManager.Front.WeaponList.SetActive(false);
            FormationManager.Front.WeaponSort.SetActive(false);
            FormationManager.Front.JobList.SetActive(false);
            FormationManager.Front.JobSort.SetActive(false);

            // Order: slot selection first, then sort settings reloaded from SortMenuData, then
            // release of all textures.
            FormationManager.State.Clear();
            FormationManager.Data.Clear();
            FormationManager.Asset.Clear();
        }

        protected override void OnUpdate()
        {
            // IsLoad is raised by FormationScene.LoadStart, which FormationAction calls.
            if (FormationManager.Scene.IsLoad)
            {
                EndAction();
            }
        }

        protected override void OnStop()
        {
            FormationManager.UI.SetActive(true);
            FormationManager.Front.SetActive(true);
        }
    }
}
