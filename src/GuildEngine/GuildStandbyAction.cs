/*
 * The idle state of the guild scene. On entry it hides the guild panels and turns off input
 * receivers, animations, effects, and the filter and sort buttons. It also clears the search
 * conditions and the selected defense weapon, unloads assets and textures, and destroys the built
 * weapons. On each update it checks the scene manager's startFlag and, while the flag is set,
 * sends the Load event to leave standby. A new panel or cached texture added to GuildSceneManager
 * needs a matching reset here, or it stays visible or loaded while the scene is idle.
 */
using Nordatro;
using UnityEngine;
using Global;
using LegacyNodeCanvas;
using Menu;

namespace GuildEngine
{
    [Category("Guild")]
    public class GuildStandbyAction : ActionTask
    {
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.TopUI.RootEnable(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.LaunchUI.RootObjectEnable(false);

            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.RootEnable(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.ReceiverEnable(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.SortButtonEnable(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.DetailParts.SetActive(false);

            SingletonMonoBehaviour<GuildSceneManager>.Instance.SearchUI.RootActive(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.WaitingInviteUI.RootActive(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.MasterCommandUI.RootActive(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.HeadQuaterUI.RootActive(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.EmblemUI.RootActive(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.EmblemDetailUI.RootActive(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.LendWeaponUI.RootActive(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.DefenseWeaponUI.RootActive(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GuildInput.RootActive(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.RubyBankUI.RootActive(false);

            SingletonMonoBehaviour<GuildSceneManager>.Instance.EmblemUI.MochiMamaAnimationEnable(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.SelectParts.gameObject.SetActive(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CutinUI.ReceiverEnable(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.MemberSearchUI.FilterButtonActive(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.EmblemUI.DestroyEffectObjects();
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.BgEnable(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.RoleConfirm.RootActive(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.EmblemUI.ReceiverEnable(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.PlatinumHeaderEnable(false);

            SingletonMonoBehaviour<GuildSceneManager>.Instance.DragCanvasUI.EnableDragObjects(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.BattleTopUI.UnloadAsset();
            // Only the search conditions are cleared here; the search text input is reset by
            // GuildTopAction.
            SingletonMonoBehaviour<GuildSceneManager>.Instance.SearchListUI.ResetSearchCondition();
            SingletonMonoBehaviour<GuildSceneManager>.Instance.TopUI.NotMemberFrame.AnimationEnable(false);

            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.UnlaodAsset();
            SingletonMonoBehaviour<GuildSceneManager>.Instance.MemberListUI.SortButtonActive(false);

            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CameraWidgetEnable(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.ResetCamera();
            // The weapon maker is a separate singleton. It is refreshed and its weapon objects are
            // destroyed, so GuildWeaponListAction builds them again through MakeWeaponsUGUI on its
            // next visit.
            SingletonMonoBehaviour<GuildWeaponMaker>.Instance.Refresh();
            SingletonMonoBehaviour<GuildWeaponMaker>.Instance.DestroyWeapons();
            SingletonMonoBehaviour<GuildSceneManager>.Instance.LendWeaponUI.TextureUnload();
            SingletonMonoBehaviour<GuildSceneManager>.Instance.DefenseWeaponUI.TextureUnload();
            // Zero clears the weapon selection written by DefenseWeaponParts.OnPartsSelectButton.
            // SelectedPosition is not reset here.
            SingletonMonoBehaviour<GuildSceneManager>.Instance.DefenseWeaponUI.SelectedUserWreaponId = 0;
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.TextureUnload();
            // The texture unloads come after the weapons and panels that display those textures
            // have been hidden or destroyed.
            SingletonMonoBehaviour<GuildSceneManager>.Instance.PartsTextureUnload();
            SingletonMonoBehaviour<GuildSceneManager>.Instance.TopUI.NotMemberFrame.Unload();

            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CharacterFadeoutEnable(false);
        }

        protected override void OnUpdate()
        {
            // startFlag is not cleared here, so SendEvent is called again on every update for as
            // long as this task keeps updating with the flag set.
            if (SingletonMonoBehaviour<GuildSceneManager>.Instance.startFlag)
            {
                SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.Load);
            }
        }
    }
}
