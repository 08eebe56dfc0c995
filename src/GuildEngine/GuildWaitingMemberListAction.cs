/*
 * Action task for the list of guild join applicants. It fetches the guild's join requests, then
 * builds the user list, shows the camera widget, starts the character animation, fade-out and
 * voice, and sets the header. The fetch is written as an iterator that OnUpdate advances one step
 * per update, rather than as a Unity coroutine, so it only moves forward while this task is being
 * updated.
 */
using Nordatro;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Global;
using LegacyNodeCanvas;
using Menu;

namespace GuildEngine
{
    [Category("Guild")]
    public class GuildWaitingMemberListAction : ActionTask
    {
        /// <summary>
        /// This is null before OnExecute and after LoadData finishes; while it is null, OnUpdate
        /// does nothing.
        /// </summary>
        private IEnumerator loadData;

        protected override void OnExecute()
        {
            loadData = LoadData();
        }

        protected override void OnUpdate()
        {
            if (loadData == null)
            {
                return;
            }

            if (!loadData.MoveNext())
            {
                loadData = null;
            }
        }

        protected override void OnStop()
        {
            // Stops the scrolling and the character animation, fade-out and voice that LoadData
            // started. The camera widget and the header enabled there are left on.
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CameraScrollActionStop();
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.AnimationEnable = false;
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CharacterAnimationEnable(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CharacterFadeoutEnable(false);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.StopVoice();
        }

        private IEnumerator LoadData()
        {
            Model.GuildJoinRequest[] members = null;
            var isApi = true;
            // isApi stays true until the callback stores the requests. The loop below yields each
            // update until then, so members is only read after the response arrives.
            ApiCall.GetGuildJoinRequests(
                UserManager.Guild.id,
                call =>
                {
                    members = call.guild_join_requests;
                    isApi = false;
                }
            );
            while (isApi)
            {
                yield return null;
            }


            SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager => {
                manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.GuildMemberApplicant);
            });

            SingletonMonoBehaviour<GuildSceneManager>.Instance.WaitingUserListUI.CreateUsers(members);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CameraWidgetEnable(true);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CharacterAnimationEnable(true);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CharacterFadeoutEnable(true);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.PlayVoice();
          SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.HeaderEnable(true);
          SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.SetHeader("ギルド加入希望者");
        }
    }
}
