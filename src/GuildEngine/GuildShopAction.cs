/*
 * Action task for the guild shop. It resets the camera, builds the shop items and shows the camera
 * widget. On stop it hides the widget and the scroll camera, then calls GeneralUI.Destroy.
 */
using Nordatro;
using UnityEngine;
using Global;
using LegacyNodeCanvas;
using Menu;

namespace GuildEngine
{
    [Category("Guild")]
    public class GuildShopAction : ActionTask
    {
        protected override void OnExecute()
        {
            // The camera is reset before CreateShopItems, so the shop opens from the reset camera
            // position.
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.ResetCamera();
            SingletonMonoBehaviour<GuildSceneManager>.Instance.ShopUI.CreateShopItems();
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CameraWidgetEnable(true);
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnStop()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CameraWidgetEnable(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.ScrollCameraActive(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.Destroy();
        }
    }
}
