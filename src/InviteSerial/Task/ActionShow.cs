/*
 * State-machine action for Show: it turns on the canvas, the menu and the serial list.
 */
using NodeCanvas.Framework;
using Model;
using Nordatro;

namespace InviteSerial.Task
{
    public class ActionShow : InviteSerialActionTask
    {
        protected override string info
        {
            get { return "Show"; }
        }

        protected override void OnExecute()
        {
            InviteSerialManager.UI.SetActive(true);
            InviteSerialManager.UI.Menu.SetActive(true);

            // Setup runs only when the list was hidden, so entering Show while the list is still
            // active does not rebuild it.
            if (!InviteSerialManager.UI.Serials.gameObject.activeSelf)
            {
                InviteSerialManager.UI.Serials.SetActive(true);
                InviteSerialManager.UI.Serials.Setup();
            }
        }
    }
}
