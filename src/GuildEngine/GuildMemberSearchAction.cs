/*
 * Guild node-canvas action for the member recruitment screen. It shows the loading screen, then
 * OnUpdate steps LoadData once per update. LoadData waits for the invite-waiting users response.
 * With users it builds the list with its filter button, camera widget, character animation, header
 * and tips. With none it shows a confirm dialog whose callback sends Top. OnStop turns the filter
 * button, camera scroll, voice and character animation back off.
 */
using System.Collections;
using Nordatro;
using DG.Tweening;
using Global.UI;
using Model;

namespace GuildEngine
{
    [LegacyNodeCanvas.Category("Guild")]
    public class GuildMemberSearchAction : LegacyNodeCanvas.ActionTask
    {
        IEnumerator loadData;

        protected override void OnExecute()
        {
            SceneFront.TryShowLoading(true, true);
            loadData = LoadData();
        }

        protected override void OnUpdate()
        {
            if (loadData != null)
            {
                if (!loadData.MoveNext())
                    loadData = null;
            }
        }

        protected override void OnStop()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CameraScrollActionStop();
            SingletonMonoBehaviour<GuildSceneManager>.Instance.MemberSearchUI.FilterButtonActive(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.StopVoice();
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.AnimationEnable = false;
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CharacterAnimationEnable(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CharacterFadeoutEnable(false);
        }

        IEnumerator LoadData()
        {
            GuildInviteWaitingUser[] users = null;
            bool isApi = true;
            // The callback stores the user array and clears isApi.
            ApiCall.GetGuildInviteWaitingUsers((GuildInviteWaitingUserList call) =>
            {
                users = call.guild_invite_waiting_users;
                isApi = false;
            });
            // One yield per update until the response arrives.
            while (isApi)
                yield return null;
            // With zero users none of these UI pieces turn on; Top is sent from the dialog's
            // callback rather than here.
            if (users.Length > 0)
            {
                SingletonMonoBehaviour<GuildSceneManager>.Instance.MemberSearchUI.FilterButtonActive(true);
                SingletonMonoBehaviour<GuildSceneManager>.Instance.MemberSearchUI.CreateUsers(users);
                SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CameraWidgetEnable(true);
                SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CharacterAnimationEnable(true);
                SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CharacterFadeoutEnable(true);
                SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.HeaderEnable(true);
                SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.SetHeader("メンバー勧誘");
                SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager =>
                    manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.GuildMemberSearch));
            }
            else
                SceneFront.TryShowConfirm("見つかりませんでした", () => SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.Top));
            // Runs in both branches, so the BGM starts and the loading screen hides even when no
            // users were found.
            SingletonMonoBehaviour<GuildSceneManager>.Instance.PlayGuildCharacterBgm();
            SceneFront.TryShowLoading(false, true);
        }
    }
}
