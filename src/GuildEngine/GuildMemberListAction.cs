/*
 * Guild node-canvas action for the member list. OnExecute creates the LoadData enumerator and
 * shows the loading screen; OnUpdate advances it once per update. LoadData waits for the guild
 * users response. It then turns on the header, sort button, member entries and camera widget, and
 * hides the loading screen. OnStop stops camera scrolling, resets the camera and hides the sort
 * button.
 */
using System.Collections;
using Nordatro;
using Model;

namespace GuildEngine
{
    [LegacyNodeCanvas.Category("Guild")]
    public class GuildMemberListAction : LegacyNodeCanvas.ActionTask
    {

        IEnumerator loadData;

        protected override void OnExecute()
        {
            loadData = LoadData();
            SceneFront.TryShowLoading(true, true);
        }

        protected override void OnUpdate()
        {
            if(loadData != null)
                if (!loadData.MoveNext())
                    loadData = null;
        }

        protected override void OnStop()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CameraScrollActionStop();
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.ResetCamera();
            SingletonMonoBehaviour<GuildSceneManager>.Instance.MemberListUI.SortButtonActive(false);
        }

        IEnumerator LoadData()
        {
            GuildUser[] members = null;
            bool isApi = true;
            // Menu.UserManager.Guild.id is the value GuildLoadAction stores from the my-guild
            // response.
            ApiCall.GetGuildUsers(Menu.UserManager.Guild.id, 
                (call) => 
                {
                    members = call.guild_users;
                    isApi = false;
                });
            // One yield per update until the callback has stored members.
            while (isApi)
                yield return null;
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.HeaderEnable(true);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.SetHeader("ギルドメンバー");
            SingletonMonoBehaviour<GuildSceneManager>.Instance.MemberListUI.SortButtonActive(true);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.MemberListUI.CreateMembers(members);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CameraWidgetEnable(true);
            // Hides the loading screen shown in OnExecute.
            SceneFront.TryShowLoading(false, true);
        }
    }
}
