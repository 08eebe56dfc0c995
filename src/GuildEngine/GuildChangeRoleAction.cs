/*
 * Guild node-canvas action for the role-change screen: OnExecute moves the drag canvas, enables
 * the camera widget, builds the role members and shows the root; OnStop destroys selected parts,
 * stops camera scrolling and hides the root.
 */
using Nordatro;

namespace GuildEngine
{
    [LegacyNodeCanvas.Category("Guild")]
    public class GuildChangeRoleAction : LegacyNodeCanvas.ActionTask
    {
        protected override void OnExecute()
        {
            var manager = SingletonMonoBehaviour<GuildSceneManager>.Instance;
            manager.DragCanvasUI.SetRectTop(-108f, -570f);
            manager.GeneralUI.CameraWidgetEnable(true);
            manager.ChangeRoleUI.CreateRoleMembers();
            manager.ChangeRoleUI.RootActive(true);
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnStop()
        {
            var manager = SingletonMonoBehaviour<GuildSceneManager>.Instance;
            manager.ChangeRoleUI.DestroySelectedParts();
            manager.GeneralUI.CameraScrollActionStop();
            // Restores the same drag canvas values that GuildEmblemAction's OnStop uses, undoing
            // the offsets set in OnExecute.
            manager.DragCanvasUI.SetRectTop(-31f, -417.1f);
            manager.ChangeRoleUI.RootActive(false);
        }
    }
}
