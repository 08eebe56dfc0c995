/*
 * Action task for the guild top screen. On entry it shows the general UI root with the header
 * hidden, and turns off the background, the platinum header and the cut-in camera. It then shows
 * and animates the top UI, runs its Setup, and clears leftovers from other screens: built weapons,
 * search input and the launch form. On stop it halts the top UI animation, hides the member area,
 * clears the right frame, turns the non-member frame's input back on and drops the selected guild.
 */
using Nordatro;
using UnityEngine;
using Global;
using LegacyNodeCanvas;
using Menu;

namespace GuildEngine
{
    [Category("Guild")]
    public class GuildTopAction : ActionTask
    {
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.TopUI.NotMemberFrame.ReceiverEnable(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.RootEnable(true);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.HeaderEnable(false);
            // The title is stored while the header stays hidden. It appears once a later task
            // turns the header on without setting its own text.
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.SetHeader("ギルド");
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.BgEnable(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.PlatinumHeaderEnable(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CutinCameraEnable(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.TopUI.RootEnable(true);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.TopUI.AnimationEnable(true);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.TopUI.Setup();
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.ResetCamera();
            SingletonMonoBehaviour<GuildWeaponMaker>.Instance.DestroyWeapons();
            SingletonMonoBehaviour<GuildSceneManager>.Instance.SearchUI.ResetSearchInput();
            SingletonMonoBehaviour<GuildSceneManager>.Instance.LaunchUI.SetupDefault();
            SingletonMonoBehaviour<GuildSceneManager>.Instance.EmblemUI.MochiMamaAnimationEnable(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.AnimationEnable = true;
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnStop()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.TopUI.AnimationEnable(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.TopUI.MemberRootEnable(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.TopUI.RightFrame.Clear();
            SingletonMonoBehaviour<GuildSceneManager>.Instance.TopUI.NotMemberFrame.ReceiverEnable(true);
            // Clearing SelectedGuild means the next visit starts with no guild chosen.
            SingletonMonoBehaviour<GuildSceneManager>.Instance.TopUI.SelectedGuild = null;
        }
    }
}
