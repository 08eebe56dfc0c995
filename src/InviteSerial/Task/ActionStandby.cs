/*
 * Idle-state action: it hides every panel and clears the selected id, the data and the assets. It
 * then waits until a new load has been started.
 */
using NodeCanvas.Framework;
using Model;
using Nordatro;

namespace InviteSerial.Task
{
    public class ActionStandby : InviteSerialActionTask
    {
        protected override string info
        {
            get { return "Standby"; }
        }

        protected override void OnExecute()
        {
            InviteSerialManager.UI.SetActive(false);
            InviteSerialManager.UI.Menu.SetActive(false);
            InviteSerialManager.UI.Serials.SetActive(false);
            InviteSerialManager.UI.Confirm.SetActive(false);

            InviteSerialManager.State.Clear();
            InviteSerialManager.Data.Clear();
            InviteSerialManager.Asset.Clear();
        }

        protected override void OnUpdate()
        {
            // IsLoad becomes true when InviteSerialScene.LoadStart runs, which ends the standby.
            if (InviteSerialManager.Scene.IsLoad)
                EndAction();
        }
    }
}
