/*
 * Shows one role in the guild role list and lets the viewer appoint the currently selected member
 * to it. Setup stores the role and enables or disables the button from the viewer's own role in
 * GuildSceneManager.MyGuild. OnChangeRoleButton asks for confirmation, calls the role update API
 * and, on success, refreshes the shared scene state and returns to the member list. Setup must run
 * before the button is pressed, because the handler and its callback read the stored role.
 */
using UnityEngine;

namespace GuildEngine {
	public class GuildRoleParts : MonoBehaviour {
		[SerializeField] private UILabel roleName;
		[SerializeField] private UILabel description;
		[SerializeField] private UIDragCamera dragCamera;
		[SerializeField] private UI2DSprite button;
		[SerializeField, Space(5)] private Sprite changeButton;
		[SerializeField] private Sprite removeButton;
		private Model.Guild_Role _role;
		public void Setup (Model.Guild_Role role) {
			_role = role;
			roleName.text = role.name;
			// Role ids of -1 or below get the remove sprite and all other ids get the change
			// sprite, so id 0 shows changeButton.
			button.sprite2D = role.id > -1 ? changeButton : removeButton;
			description.text = role.description;
			// The viewer's own role key decides access: the master row can be used only by a
			// master, while the sub master row and every other row can be used by a master or a
			// sub master.
			bool isMaster = Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.MyGuild.guild_user.guild_role.key == "master";
			bool isSubMaster = Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.MyGuild.guild_user.guild_role.key == "sub_master";
			switch (role.key) {
			case "master": {
					ButtonEnable(isMaster);
				}
				break;
			case "sub_master": {
					ButtonEnable(isMaster || isSubMaster);
				}
				break;
			default: {
					ButtonEnable(isMaster || isSubMaster);
				}
				break;
			}
		}

		/// <summary>
		/// When value is false, the ButtonEvent taboo flag is set, which blocks presses, and the
		/// sprite is tinted gray; when value is true, the flag is cleared and the tint is white.
		/// </summary>
		private void ButtonEnable (bool value) {
			this.button.GetComponent<Global.UI.ButtonEvent>().SetTaboo(!value);
			button.color = value ? UnityEngine.Color.white : UnityEngine.Color.gray;
		}

		public void SetupCamera (UIDraggableCamera draggableCamera) {
			this.dragCamera.draggableCamera = draggableCamera;
		}

		public void OnChangeRoleButton () {
			var userData = Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.MemberListUI.SelectedUser;
			// The name is read once before the dialog opens and is reused in the completion
			// message.
			var userName = userData.name;
			var message = userName + "を" + _role.name + "に任命しますか？";
			Nordatro.SceneFront.TryShowSelect(message, delegate (bool v) {
				if (v) {
					int guildId = Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.MyGuild.guild_detail.guild.id;
					int guildUserId = Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.MemberListUI.SelectedUser.id;
					ApiCall.UpdateGuildUserRole(guildId, guildUserId, _role.id, delegate (Model.GuildUpdateRoleResult result) {
						// The parts list and RoleMembers are both indexed by the role id.
						// guild_user is then replaced with the server's copy, so the next Setup
						// permission check sees the viewer's updated role.
						Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.ChangeRoleUI.GuildPartsList[_role.id].Setup(_role);
						Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.MemberListUI.RoleMembers[_role.id] = Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.MemberListUI.SelectedUser;
						Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.MyGuild.guild_user = result.guild_user;
						var complateMessage = userName + "を" + _role.name + "に任命しました";
						Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.ChangeRoleUI.RootActive(false);
						Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.RoleConfirm.Setup(_role);
						Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.RoleConfirm.RootActive(true);
						Nordatro.SceneFront.TryShowConfirm(complateMessage, () => { });
						Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.MemberList);
					});
				}
			});
		}
	}
}
