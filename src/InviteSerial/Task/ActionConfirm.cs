/*
 * State-machine action for Confirm: it looks up the serial whose id is on the blackboard and opens
 * the confirm panel with it. Stopping the action asks the panel to close.
 */
using UnityEngine;
using NodeCanvas.Framework;
using Model;
using Nordatro;

namespace InviteSerial.Task
{
    public class ActionConfirm : InviteSerialActionTask
    {
        protected override string info
        {
            get { return "Confirm"; }
        }

        protected override void OnExecute()
        {
            int serialId = InviteSerialManager.State.InviteSerialId;

            var serial = InviteSerialManager.Data.FindSerial(serialId);

            InviteSerialManager.UI.Confirm.SetActive(true);
            InviteSerialManager.UI.Confirm.Show(serial);
        }

        protected override void OnStop()
        {
            // Close only sets an animator flag; UIConfirm.Update deactivates the panel once its
            // Hide animation ends.
            InviteSerialManager.UI.Confirm.Close();
        }
    }
}
