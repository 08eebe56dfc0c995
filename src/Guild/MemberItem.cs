/*
 * Draws one row of the guild member list and decides whether the viewer may edit that member's
 * role. Setup fills the texts, passes the scroll view to the row's drag regions, sets the edit
 * button state and requests the leader weapon face. If the texture is already available, Setup
 * shows it at full opacity. Otherwise Update polls SetFace each frame and fades the face in once
 * it arrives. The buttons pass the row's user id on to the status screen or to GuildManager.State.
 */
using DG.Tweening;
using Nordatro.UI;
using UnityEngine;
using UnityEngine.UI;
using Model;

namespace Guild
{
	namespace UI
	{
		//----------------------------------------------------
		/// <summary>
		/// メンバー一覧アイテム
		/// </summary>
		//----------------------------------------------------
		public class MemberItem : MonoBehaviour
		{
			[SerializeField] RawImage		faceIcon	= null;

			[SerializeField] Text			userName	= null;
			[SerializeField] Text			userTitle	= null;
			[SerializeField] Text			userRank	= null;
			[SerializeField] Text			numberText	= null;
			[SerializeField] Text			roleText	= null;
			[SerializeField] Text			pvpRankText	= null;
			[SerializeField] Text			contributeText	= null;
			[SerializeField] Text			loginText	= null;
			[SerializeField] Text			daysText	= null;

			[SerializeField] Global.UI.ButtonEvent	editButton	= null;

			/// <summary>
			/// Each drag region is given the list's scroll view so that dragging on a row scrolls
			/// the list.
			/// </summary>
			[SerializeField] UIDragRect[]	drags		= null;

			/// <summary>
			/// One tween is reused for every fade; SetAutoKill(false) keeps it alive for Restart,
			/// and OnDestroy kills it.
			/// </summary>
			Tween			fadeTween	= null;
			int				weaponId;
			int				userId;

			void Update()
			{
				this.SetFace( true );
			}

			//------------------------------------------------
			/// <summary>
			/// 設定
			/// </summary>
			//------------------------------------------------
			public void Setup( GuildUser gUser, UIScrollRect scroll )
			{
				userId = gUser.user_id;

				for ( int i = 0; i < drags.Length; ++i )
				{
					drags[i].uiScrollRect = scroll;
				}

				userName.text			= gUser.user.name;
				// The title is wrapped in square brackets for display.
				userTitle.text			= "[" + gUser.user.title.name + "]";
				userRank.text			= gUser.user.rank.ToString();
				// ユーザ貢献度順をそのまま付与
				numberText.text			= gUser.contribution_rank.ToString();
				// 役職がなければブランク
				roleText.text			= ( gUser.guild_role == null ) ? string.Empty : gUser.guild_role.name;
				pvpRankText.text		= gUser.user.pvp_class;
				contributeText.text		= gUser.contribution.ToString();
				loginText.text			= gUser.user.last_login;
				daysText.text			= gUser.belonging_day_count + "日";

				GuildUser myGuildUser = GuildManager.Data.MyGuild.guild_user;

				// The viewer's own row gets no edit button at all.
				if (gUser.user_id == myGuildUser.user_id)
				{
					// 自分
					editButton.SetActive(false);
				}
				else
				{
					// The master may edit anyone. A sub-master may edit anyone who is not master.
					// Everyone else sees the button but cannot use it. For example, a sub-master
					// looking at the master's row gets a taboo button tinted gray.
					if (myGuildUser.guild_role.IsMaster())
					{
						// 自分がマスターなら常に編集可能
						editButton.SetTaboo(false);
					}
					else if (myGuildUser.guild_role.IsSubMaster() && !gUser.guild_role.IsMaster())
					{
						// サブマスターならマスター以外を編集可能
						editButton.SetTaboo(false);
					}
					else
					{
						//マスターでもサブマスターでもないので、そもそも編集不可
						editButton.SetTaboo(true);
					}

					editButton.SetActive(true);
					// The tint follows the taboo state: white when usable, gray when not.
					editButton.SetColor(!editButton.IsTaboo ? Color.white : Color.gray);
				}

				// Clearing enabled lets SetFace load the new member's face; a reused row would
				// otherwise keep the previous face, because SetFace returns early while enabled.
				faceIcon.enabled		= false;
				faceIcon.texture		= null;

				weaponId				= gUser.user.leader_weapon_id;
				GuildManager.Asset.LoadWeaponFace( weaponId );

				// With no fade, a face that is already loaded appears at once.
				this.SetFace(false);
			}

			//------------------------------------------------
			/// <summary>
			/// 編集ボタンの有効／無効
			/// </summary>
			//------------------------------------------------
			public void EnableEditButton(bool value)
			{
				editButton.SetActive(value);
			}

			//------------------------------------------------
			/// <summary>
			/// 武器ほーむ表示
			/// </summary>
			//------------------------------------------------
			void SetFace( bool tween )
			{
				// enabled acts as a "face shown" flag, which makes the per-frame calls from Update
				// return at once after loading.
				if ( faceIcon.enabled )
				{
					return;
				}

				faceIcon.texture = GuildManager.Asset.GetWeaponFace( weaponId );
				// A null texture means it is not loaded yet, and the next Update retries.
				if ( faceIcon.texture != null )
				{
					faceIcon.enabled = true;
					faceIcon.SetNativeSize();

					if ( tween )
					{
						// Starts fully transparent and fades to opaque over 0.3 seconds.
						faceIcon.color = new Color( 1f, 1f, 1f, 0f );
						if ( fadeTween == null )
						{
							fadeTween = faceIcon.DOFade( 1f, 0.3f ).SetAutoKill(false);
						}
						else
						{
							fadeTween.Restart(true);
						}
					}
					else
					{
						faceIcon.color = Color.white;
					}
				}
			}


			//------------------------------------------------
			/// <summary>
			/// 破棄された場合にTweenを開放
			/// </summary>
			//------------------------------------------------
			void OnDestroy()
			{
				if ( fadeTween != null )
				{
					// Kill(false) stops the tween without jumping to its end state.
					fadeTween.Kill(false);
					fadeTween = null;
				}
			}

			//------------------------------------------------
			/// <summary>
			/// メンバー情報ボタン
			/// </summary>
			//------------------------------------------------
			public void OnStatus()
			{
				PlayerStatus.Manager.Show( userId );
			}

			//------------------------------------------------
			/// <summary>
			/// 役職編集ボタン
			/// </summary>
			//------------------------------------------------
			public void OnEdit()
			{
				// Selects this member as the target of the role edit in GuildManager.State.
				GuildManager.State.UserId = userId;
			}
		}
	}
}
