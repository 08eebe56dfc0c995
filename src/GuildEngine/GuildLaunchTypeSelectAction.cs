/*
 * Guild node-canvas action that shows LaunchTypeSelectUI, whose typeList GuildLoadAction fills,
 * and enables the camera widget. On stop it disables the widget and scroll camera, resets the
 * camera and destroys GeneralUI content.
 */
using Nordatro;

namespace GuildEngine
{
    [LegacyNodeCanvas.Category("Guild")]
    public class GuildLaunchTypeSelectAction : LegacyNodeCanvas.ActionTask
    {
        protected override void OnExecute()
        {
            var manager = SingletonMonoBehaviour<GuildSceneManager>.Instance;
            manager.LaunchTypeSelectUI.Show();
            manager.GeneralUI.CameraWidgetEnable(true);
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnStop()
        {
            var manager = SingletonMonoBehaviour<GuildSceneManager>.Instance;
            manager.GeneralUI.CameraWidgetEnable(false);
            manager.GeneralUI.ScrollCameraActive(false);
            manager.GeneralUI.ResetCamera();
            manager.GeneralUI.Destroy();
        }
    }
}
