/*
 * Confirmation dialog for changing the role of the member selected in the member list. Setup picks
 * the body text and optional warning from the role key and opens the dialog. OnYes sends the role
 * change to the server and, in the callback, updates the role UI lists and shows a result message
 * whose dismissal returns to the change-role screen; OnNo returns there directly. Setup must run
 * before OnYes, which reads the stored role.
 */
using UnityEngine;
using UnityEngine.UI;
using Model;
using Nordatro;

namespace GuildEngine
{
    public class RoleConfirm : MonoBehaviour
    {
        [SerializeField]
        GameObject rootObject;

        [SerializeField]
        GameObject receiver;

        [SerializeField]
        GameObject attention;

        [SerializeField]
        Text bodyMessage;

        [SerializeField]
        Text attentionMessage;

        /// <summary>
        /// Role chosen in Setup; OnYes sends its id and reuses its key and name for the result
        /// message.
        /// </summary>
        Guild_Role _role;

        public void RootActive(bool value)
        {
            rootObject.SetActive(value);
        }

        public void ReceiverActive(bool value)
        {
            receiver.SetActive(value);
        }

        public void Setup(Guild_Role role)
        {
            _role = role;

            string userName = SingletonMonoBehaviour<GuildSceneManager>.Instance.MemberListUI.SelectedUser.name;

            string roleName = role.name;

            // The "none" key asks about removal from the guild with no warning; master and
            // sub_master add a warning that the role has a single holder; any other key asks only
            // about the appointment.
            switch (role.key)
            {
                case "none":
                    bodyMessage.text = userName + "を\n除名しますか？";
                    attention.SetActive(false);
                    break;
                case "master":
                    bodyMessage.text = userName + "を\n" + roleName + "に任命しますか？";
                    attentionMessage.text = "ギルドマスターは１つのギルドに１人です。\n他の人に任命する場合、\n自分がギルドマスターではなくなります。";
                    attention.SetActive(true);
                    break;
                case "sub_master":
                    bodyMessage.text = userName + "を\n" + roleName + "に任命しますか？";
                    attentionMessage.text = "サブマスターは１つのギルドに１人です。\n他の人に任命する場合、\n現在その役職に就いている人は解除されます。";
                    attention.SetActive(true);
                    break;
                default:
                    bodyMessage.text = userName + "を\n" + roleName + "に任命しますか？";
                    attention.SetActive(false);
                    break;
            }


            RootActive(true);
		}

        public void OnYes()
        {
            // The guild id comes from the manager's own guild, and the user id from the member
            // list selection at the time Yes is pressed.
            int guildId = SingletonMonoBehaviour<GuildSceneManager>.Instance.MyGuild.guild_detail.guild.id;
            int userId = SingletonMonoBehaviour<GuildSceneManager>.Instance.MemberListUI.SelectedUser.id;
            ApiCall.UpdateGuildUserRole(guildId, userId, _role.id, result => 
            {
                Debug.Log("role_id: " + _role.id);

                string name = SingletonMonoBehaviour<GuildSceneManager>.Instance.MemberListUI.SelectedUser.name;

                string roleName = _role.name;

                string m = _role.key == "none" ? name + "を除名しました" : name + "を" + roleName + "に任命しました";

                // Removal skips these updates; other roles refresh the role part indexed by role
                // id and record the selected user as that role's holder.
                if (_role.key != "none")
                {
                    SingletonMonoBehaviour<GuildSceneManager>.Instance.ChangeRoleUI.GuildPartsList[_role.id].Setup(_role);
                    SingletonMonoBehaviour<GuildSceneManager>.Instance.MemberListUI.RoleMembers[_role.id] = SingletonMonoBehaviour<GuildSceneManager>.Instance.MemberListUI.SelectedUser;
                }

                // Closing the message hides this dialog and reopens the change-role screen, as
                // OnNo does.
                SceneFront.TryShowConfirm(m, () => {
                    RootActive(false);
                    SingletonMonoBehaviour<GuildSceneManager>.Instance.ChangeRoleUI.RootActive(true);
                });
            });
        }

        public void OnNo()
        {
            RootActive(false);

            SingletonMonoBehaviour<GuildSceneManager>.Instance.ChangeRoleUI.RootActive(true);
        }
    }
}
