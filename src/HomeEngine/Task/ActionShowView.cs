/*
 * A setup step that moves the canvas to the home page and, through Manager.TryAction, restores the
 * one-line log to full size and shows the area name in the header. It ends at once.
 */
using Global.UI;
using Nordatro;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;

namespace HomeEngine.Task
{
    public class ActionShowView : HomeSetupTask
    {
        protected override string info
        {
            get { return "ShowView"; }
        }

        protected override void OnExecute()
        {
            HomeScene.Canvas.MoveHome();

            Manager.TryAction(manager => {
                manager.OneLineLog.SetReducedSize(false);
                manager.HeaderText.ShowPubArea();
            });

            EndAction();
        }
    }
}
