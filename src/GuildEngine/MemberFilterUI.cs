/*
 * Filter panel buttons for the member list. Each sort button passes its key string (Contribute,
 * JoinDays, Rank or LastLogin) to MemberListUI.Sort and then slides the panel out through the
 * inherited TweenOff; OnClose only slides the panel out.
 */
using Nordatro;
using Menu;
using UnityEngine;

namespace GuildEngine
{
    public class MemberFilterUI : FilterUI
    {
        public void OnContribute()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.MemberListUI.Sort("Contribute");
            TweenOff();
        }

        public void OnJoinDays()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.MemberListUI.Sort("JoinDays");
            TweenOff();
        }

        public void OnRank()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.MemberListUI.Sort("Rank");
            TweenOff();
        }

        public void OnLastLogin()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.MemberListUI.Sort("LastLogin");
            TweenOff();
        }

        public void OnClose()
        {
            TweenOff();
        }
    }
}
