/*
 * One row in a guild member list. SetupParts fills the labels from a GuildUser and decides whether
 * the role-change button is usable from the viewer's own role in GuildSceneManager.MyGuild;
 * SetupPartsForRole reuses it but hides the button. When the row becomes visible it loads the
 * leader weapon's "stand_s" texture through a dictionary on GeneralUI shared by all rows, so each
 * weapon bundle is loaded by one row and the others wait for it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Model;
using Menu;
using Nordatro;
using AssetLoad;
using Global.UI;

namespace GuildEngine
{
	public class GuildMemberParts : CameraTarget
	{
		[SerializeField]
		private UITexture faceTexture;
			
		[SerializeField]
		private UILabel memberName;
		[SerializeField]
		private UILabel memberTitle;
		[SerializeField]
		private UILabel memberClass;
		[SerializeField]
		private UILabel memberRank;
		[SerializeField]
		private UILabel memberContribution;
		[SerializeField]
		private UILabel memberLogin;
		[SerializeField]
		private UILabel memberDays;
		[SerializeField]
		private UILabel memberRole;
		[SerializeField]
		private UILabel inguildRank;
		[SerializeField]
		private UIDragCamera dragCamera;
		[SerializeField]
		private ButtonEvent button;

		private User _user;
		private bool roleButtonEnable;
		public UITexture FaceTexture { get { return this.faceTexture; } }
		public User User { get { return this._user; } }

		private GuildUser _guildUser;
		public GuildUser GuildUser { get { return this._guildUser; } }

		public void SetupParts(GuildUser member)
		{
			this._user = member.user;
			this._guildUser = member;

			//personの役割によって、ロールボタンを有効化する
			if(Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.MyGuild.guild_user.guild_role!=null)
			{
				// A master may change any member's role; a sub-master may change anyone but a
				// master, including members with no role; any other role may not. If the viewer
				// has no role, roleButtonEnable keeps its previous value, false on a fresh row.
				switch(Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.MyGuild.guild_user.guild_role.key)
				{
				case "master":
					this.roleButtonEnable = true;
					break;
				case "sub_master":
					this.roleButtonEnable = (member.guild_role==null)? true: member.guild_role.key!="master";
					break;
				default:
					this.roleButtonEnable = false;
					break;
				}
			}

			this.inguildRank.text = member.contribution_rank.ToString();
			this.memberName.text = member.user.name;
			this.memberTitle.text = "[" + member.user.title.name + "]";
			this.memberClass.text = member.user.pvp_class;
			this.memberRank.text = member.user.rank.ToString();
			this.memberRole.text = (member.guild_role != null) ? member.guild_role.name : string.Empty;
			this.memberContribution.text = member.contribution.ToString();
			this.memberLogin.text = member.user.last_login;
			this.memberDays.text = member.belonging_day_count + "日";

			// A disabled button is marked taboo and tinted gray; on the viewer's own row the
			// sprite and collider are turned off so the button is neither shown nor clickable.
			button.SetTaboo(roleButtonEnable==false);
			((UI2DSprite)button.GetComponent<UI2DSprite>()).color = roleButtonEnable? Color.white: Color.gray;

			((UI2DSprite)button.GetComponent<UI2DSprite>()).enabled = !(UserManager.userId == member.user_id);
			button.GetComponent<BoxCollider>().enabled = !(UserManager.userId == member.user_id);
		}


		/// <summary>
		/// ギルドメンバー管理
		/// </summary>
		/// <param name="member">Member.</param>
		public void SetupPartsForRole(GuildUser member)
		{
			this.SetupParts(member);
			//見た目表示のみ、ボタン非表示
			button.GetComponent<UI2DSprite>().enabled = false;
			// Deactivating the whole button object hides it along with its sprite.
			button.gameObject.SetActive(false);

		}

		public void SetupCamera ( UIDraggableCamera draggableCamera )
		{
			this.dragCamera.draggableCamera = draggableCamera;
		}

		/// <summary>
		/// The chosen user and guild user are stored on MemberListUI first, so the selection is
		/// already in place when the ChangeRole event is handled.
		/// </summary>
		public void OnRoleChangeButton() {
			SingletonMonoBehaviour<GuildSceneManager>.Instance.MemberListUI.SelectedUser = this._user;
			SingletonMonoBehaviour<GuildSceneManager>.Instance.MemberListUI.SelectedGuildUser = this._guildUser;
			SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.ChangeRole);
		}

		void OnBecameInvisible () {
			ChildActive(false);
		}
		/// <summary>
		/// The texture load restarts every time the row comes into view; the shared dictionary
		/// keeps repeat loads from fetching a bundle again.
		/// </summary>
		void OnBecameVisible () {
			ChildActive(true);
			StartCoroutine(LoadTexture());
		}

		IEnumerator LoadTexture()
		{
			if (_user != null)
			{
				Weapon _weapon = MasterData.Weapons[_user.leader_weapon_id];
				int weaponId = _user.leader_weapon_id;
				if (0 < weaponId)
				{
					// A missing key means no row has started this weapon: this row inserts null as
					// a loading marker, loads the bundle, then stores the texture. A key holding
					// null means another row is loading it, so this one polls each frame until the
					// texture appears. Weapon ids of zero or less skip loading.
					if(!SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.WeaponTextures.Keys.Contains(weaponId))
					{
						SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.WeaponTextures[weaponId] = null;

						AssetLoad.WeaponParts parts = new AssetLoad.WeaponParts(_weapon.id);
						
						yield return StartCoroutine(parts.LoadBundle());
						SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.WeaponTextures[weaponId] = parts.LoadTexture("stand_s");
						faceTexture.mainTexture = parts.LoadTexture("stand_s");
					}
					else
					{
						while(SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.WeaponTextures[weaponId]==null)
							yield return null;
						faceTexture.mainTexture = SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.WeaponTextures[weaponId];

					}
				}
			}
		}
	}
}
