/*
 * Shows the guild invite-waiting board window and posts the player's entry to it. Setup writes the
 * time of the latest post from MyGuild's invite-waiting user, or clears the text when there is
 * none. Posting asks for confirmation, sends the plan type chosen in the shared SelectParts,
 * stores the returned waiting user in MyGuild and reruns Setup so the time updates. The type
 * buttons open SelectParts for plan or join type and record the same choice on the launch type
 * screen.
 */
using Nordatro;
using Model;
using System;
using UnityEngine;
using UnityEngine.UI;
using Global;

namespace GuildEngine
{
    public class GuildWaitingInviteUI : MonoBehaviour
    {
        [SerializeField]
        private GameObject rootObject;

        [SerializeField]
        private Text joinTypeLabel;

        [SerializeField]
        private Text time;

        [SerializeField]
        private Animator windowAnimator;

        // 日付の取得用Epoch
        static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        // 日時の変換メソッド
        private static DateTime UnixTimeToDateTime(string text)
        {
            // Parses the seconds with the invariant culture, so the number format does not depend
            // on the device locale, then adds them to the UTC epoch. Non-numeric text makes
            // double.Parse throw.
            double seconds = double.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
            DateTime dt = Epoch.AddSeconds(seconds);
            return dt;
        }

        public void RootActive(bool value)
        {
            rootObject.SetActive(value);
            // The root is activated first, so the animator can be active when AnimationEnable
            // checks isActiveAndEnabled.
            AnimationEnable(value);
        }

        public void Setup()
        {
            if (SingletonMonoBehaviour<GuildSceneManager>.Instance.MyGuild.guild_invite_waiting_user != null)
            {
                time.text = "最新の書き込みは<color=#ff5500>" +
                GetUpdatedDate(SingletonMonoBehaviour<GuildSceneManager>.Instance.MyGuild.guild_invite_waiting_user.updated_time) +
                "</color>です。";
            }
            else
            {
                time.text = string.Empty;
            }
        }

        string GetUpdatedDate(int updatedTime)
        {
            // 日本時刻に変換
            DateTime readDt = UnixTimeToDateTime(updatedTime.ToString()).AddHours(9);
            // The UTC time plus 9 hours is formatted without zero padding. For example,
            // updatedTime 0 gives 1970-01-01 09:00, shown as 1970年1月1日 9時0分.
            return readDt.ToString("yyyy年M月d日 H時m分");
        }

        public void SetTypeLabel(string s)
        {
            joinTypeLabel.text = s;
        }

        public void AnimationEnable(bool value)
        {
            if (windowAnimator.isActiveAndEnabled)
            {
                windowAnimator.SetBool("IsShow", value);
            }
        }

        // 参加者待ちを申請するボタン
        public void OnWaitingEnterButton()
        {
            var text = "この条件で書き込みますか？";

            SceneFront.TryShowSelect(text, (v) =>
            {
                if (v)
                {
                    // This is read inside the confirm callback, so the plan type is whatever
                    // SelectParts holds when the player accepts. Declining sends nothing.
                    var _planType = SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.SelectParts.SelectedPlanType;
                    ApiCall.WaitForGuildInvite(
                        _planType,
                        (call) =>
                        {
                            SceneFront.TryShowConfirm("掲示板に書き込みました", null);
                            SingletonMonoBehaviour<GuildSceneManager>.Instance.MyGuild.guild_invite_waiting_user = call.guild_invite_waiting_user;
                            Setup();
                        }
                        );
                }
            }
            );
        }

        public void OnGuildTypeSelectButton(string type)
        {
            switch (type)
            {
                case "PlanType":
                    SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.SelectParts.Setup(SelectParts.Type.PlanType);
                    break;

                case "JoinType":
                    SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.SelectParts.Setup(SelectParts.Type.JoinType);
                    break;
            }

            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.SelectPartsEnable(true);
            // The same button string picks the SelectParts mode and is also parsed into
            // SelectType, so it must name a member of that enum. Any other string skips the switch
            // but still shows SelectParts.
            SingletonMonoBehaviour<GuildSceneManager>.Instance.LaunchTypeSelectUI.Type = EnumCommon.Parse<GuildLaunchTypeSelectUI.SelectType>(type);
        }
    }
}
