/*
 * Fills and toggles the guild detail panel from a guild detail model, and handles its close and
 * status buttons. Setup stores the model so OnStatusButton can later read the master's user id.
 * OnClose clears the scene manager's startFlag and guildId, which GuildDetailStandbyCheckAction
 * watches before returning the scene to standby.
 */
using UnityEngine;
using UnityEngine.UI;
using StatusEngine;
using Nordatro;

namespace GuildDetailEngine
{
    public class GuildDetail : MonoBehaviour
    {
        [SerializeField]
        GameObject rootObject;

        [SerializeField]
        Text guildName;

        [SerializeField]
        Text masterName;

        [SerializeField]
        Text memberCount;

        [SerializeField]
        Text description;

        /// <summary>
        /// Kept from Setup; OnStatusButton reads master_user from it, so Setup must run before the
        /// status button is used.
        /// </summary>
        Model.GuildDetail _guildDetail;

        public void RootActive(bool value)
        {
            rootObject.SetActive(value);
        }

        public void Setup(Model.GuildDetail detail)
        {
            _guildDetail = detail;

            guildName.text = detail.guild.name;
            masterName.text = detail.guild.master_user_name;
            // Shows count over capacity with a suffix, e.g. 12 and 30 give "12/30人".
            memberCount.text = detail.guild.member_count + "/" + detail.guild.max_member_count + "人";
            description.text = detail.guild.description;
        }

        public void OnClose()
        {
            // Clearing startFlag lets GuildDetailStandbyCheckAction send Standby, and zeroing
            // guildId keeps GuildDetailStandbyAction from sending Load again until Show sets both.
            SingletonMonoBehaviour<GuildDetailSceneManager>.Instance.startFlag = false;
            SingletonMonoBehaviour<GuildDetailSceneManager>.Instance.guildId = 0;
        }

        public void OnStatusButton()
        {
            StatusSceneManager status = StatusSceneManager.Instance;
            
            // Nothing happens when no status scene instance exists.
            if(status != null)
            {
                status.SetCameraDepth(97);

                // Opens the player's own status when the guild master is the logged-in user,
                // otherwise the master's status by id.
                if (_guildDetail.master_user.id == Menu.UserManager.userId)
                {
                    status.StartStatus();
                }
                else
                {
                    status.StartOtherStatus(_guildDetail.master_user.id);
                }
            }
        }
    }
}
