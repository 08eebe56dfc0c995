/*
 * One row in the guild search list. SetupParts fills the name, member count, master and plan from
 * a Guild and picks the join label and button sprite from join_type. OnButtonClick asks for
 * confirmation, calls ApiCall.JoinGuild, then sends a scene event; OnDetailClick hands the guild
 * id to GuildDetailSceneManager. Visible rows load the master's weapon "stand_s" texture through
 * the weapon texture dictionary on GeneralUI, which is shared with the member rows.
 */
using System;
using System.Collections;
using UnityEngine;
using Model;
using Menu;
using Nordatro;
using GuildDetailEngine;
using AssetLoad;
using System.Linq;

namespace GuildEngine
{
	public class GuildParts : CameraTarget
	{
		[SerializeField]
		private UILabel guildName;
		[SerializeField]
		private UILabel planType;
		[SerializeField]
		private UILabel joinType;
		[SerializeField]
		private UILabel memberCount;
		[SerializeField]
		private UILabel masterName;
		[SerializeField]
		private UITexture faceTexture;
		[SerializeField]
		private UIDragCamera dragCamera;
		[SerializeField]
		private UI2DSprite actionButton;
		[SerializeField, Space(5)]
		private Sprite autoJoin;
		[SerializeField]
		private Sprite manualJoin;

		private Model.Guild _guild;

		public void SetupParts(Model.Guild guild)
		{
			this._guild = guild;

			this.guildName.text = this._guild.name;
			// Shown as current over maximum, e.g. "8/20".
			this.memberCount.text = this._guild.member_count + "/" + this._guild.max_member_count;
			
			this.masterName.text = this._guild.master_user_name;
			// plan_type is used as an index into LaunchTypeSelectUI.typeList, so it must be in
			// range.
			this.planType.text = SingletonMonoBehaviour<GuildSceneManager>.Instance.LaunchTypeSelectUI.typeList[guild.plan_type];
			
			SetupJoinType(this._guild.join_type);
		}

		private void SetupJoinType(int _joinType)
		{
			// join_type 1 shows automatic approval with the autoJoin sprite; any other value shows
			// manual approval with the manualJoin sprite.
			this.joinType.text = (_joinType == 1) ? "自動承認" : "手動承認";
			actionButton.sprite2D = (_joinType == 1) ? autoJoin : manualJoin;
		}

		public void SetupCamera ( UIDraggableCamera draggableCamera )
		{
			this.dragCamera.draggableCamera = draggableCamera;
		}

		/// <summary>
		/// ギルド加入ボタン
		/// </summary>
		public void OnButtonClick()
		{
			// Only join_type 1 and 2 act; other values do nothing. In both cases nothing is sent
			// unless the player confirms.
			switch (this._guild.join_type)
			{
				case 1:
					SceneFront.TryShowSelect("[" + this._guild.name + "]に加入しますか？", new Action<bool>
					(
						flag =>
						{
							if (flag)
							{
								ApiCall.JoinGuild(this._guild.id, (GuildJoinResult result) =>
								{
									// On failure the error is shown and Load is still sent.
									if (string.IsNullOrEmpty(result.error_message))
									{
										// A successful join records the new guild on UserManager
										// and its id on GameData.GuildID; GameData is set after
										// Load has been sent.
										SceneFront.TryShowConfirm("[" + this._guild.name + "]に加入しました", () =>
										{
											UserManager.Guild = result.guild;
											SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.Load);
											GameData.GuildID = result.guild.id;
										});
									}
									else
									{
										SceneFront.TryShowConfirm(result.error_message, () =>
										{
											SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.Load);
										});
									}
								});
							}
						}
					));
					break;

				case 2:
					SceneFront.TryShowSelect("[" + this._guild.name + "]へ加入申請しますか？", new Action<bool>
					(
						flag =>
						{
							if (flag)
							{
								ApiCall.JoinGuild(this._guild.id, (GuildJoinResult result) =>
								{
									// A successful application returns to Top; an error shows the
									// message and reloads with Load.
									if (string.IsNullOrEmpty(result.error_message))
									{
										SceneFront.TryShowConfirm("[" + this._guild.name + "]へ加入申請しました", () =>
										{
											SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.Top);
										});
									}
									else
									{
										SceneFront.TryShowConfirm(result.error_message, () =>
										{
											SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.Load);
										});
									}
								});
							}
						}
					));
					break;
			}
		}

		public void OnDetailClick()
		{
			// The loading overlay is hidden both inside the TryAction callback and again right
			// after TryAction returns.
			SceneFront.TryShowLoading(true, true);
			SingletonMonoBehaviour<GuildDetailSceneManager>.TryAction(manager =>
			{
				manager.guildId = this._guild.id;
				manager.startFlag = true;
				SceneFront.TryShowLoading(false, true);

			});
			SceneFront.TryShowLoading(false, true);
		}

	
		void OnBecameInvisible () {
			ChildActive(false);
		}
		void OnBecameVisible () {
			ChildActive(true);
			StartCoroutine(LoadTexture());
		}

		IEnumerator LoadTexture()
		{
			if (_guild != null)
			{
				// The weapon comes from master data by the guild master's weapon id; ids of zero
				// or less skip loading.
				Weapon _weapon = MasterData.Weapons[_guild.master_weapon_id];
				int weaponId = _weapon.id;
				if (0 < weaponId)
				{
					// A missing key means this row loads the weapon: it inserts null as a marker,
					// loads the bundle and stores the texture. A key holding null means another
					// row is loading it, so this one polls each frame until the entry is no longer
					// null.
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
