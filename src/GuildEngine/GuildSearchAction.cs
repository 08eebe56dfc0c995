/*
 * Action task for the guild search screen. On entry it sets the header title and shows the header,
 * opens and animates the search UI, turns off input on the non-member frame and plays the guild
 * character music. On stop it undoes the search UI and header changes.
 */
using Nordatro;
using UnityEngine;
using Global;
using LegacyNodeCanvas;
using Menu;

namespace GuildEngine
{
    [Category("Guild")]
    public class GuildSearchAction : ActionTask
    {
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.SetHeader("ギルド検索");
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.HeaderEnable(true);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.SearchUI.RootActive(true);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.SearchUI.AnimationEnable(true);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.TopUI.NotMemberFrame.ReceiverEnable(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.PlayGuildCharacterBgm();
        }

        protected override void OnUpdate()
        {
        }

        /// <summary>
        /// The music and the non-member frame's input are left as they are here, so the next task
        /// decides them.
        /// </summary>
        protected override void OnStop()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.SearchUI.AnimationEnable(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.SearchUI.RootActive(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.HeaderEnable(false);
        }
    }
}
