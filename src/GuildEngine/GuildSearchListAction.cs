/*
 * Action task for the guild search results. On entry it shows the header, turns on input for the
 * non-member frame, starts the guild search and shows the camera widget. On stop it takes down the
 * scrolling camera view and calls GeneralUI.Destroy.
 */
using Nordatro;
using UnityEngine;
using Global;
using LegacyNodeCanvas;
using Menu;

namespace GuildEngine
{
    [Category("Guild")]
    public class GuildSearchListAction : ActionTask
    {
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.SetHeader("ギルド検索");
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.HeaderEnable(true);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.TopUI.NotMemberFrame.ReceiverEnable(true);

            SingletonMonoBehaviour<GuildSceneManager>.Instance.SearchListUI.SearchGuild();
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CameraWidgetEnable(true);
        }

        protected override void OnUpdate()
        {
        }

        /// <summary>
        /// The camera widget, the scroll camera and the camera position are all reset before
        /// GeneralUI.Destroy runs. The non-member frame's input, which was turned on at entry, is
        /// turned off again here.
        /// </summary>
        protected override void OnStop()
        {

            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CameraWidgetEnable(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.ScrollCameraActive(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.ResetCamera();
            SingletonMonoBehaviour<GuildSceneManager>.Instance.TopUI.NotMemberFrame.ReceiverEnable(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.Destroy();
        }
    }
}
