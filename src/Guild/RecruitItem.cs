/*
 * Draws one row for either an invite candidate or a join request. The two public Setup overloads
 * set the plan text and the submit button image, then share the scroll binding and the private
 * Setup(User). The face loads as in the member list: it shows at once if ready, otherwise Update
 * fades it in when it arrives. OnSubmit passes the row's user id to GuildManager.State.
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
		/// 勧誘・申請一覧アイテム
		/// </summary>
		//----------------------------------------------------
		public class RecruitItem : MonoBehaviour
		{
			[SerializeField] RawImage		faceIcon		= null;

			[SerializeField] Text			userName		= null;
			[SerializeField] Text			userTitle		= null;
			[SerializeField] Text			userRank		= null;
			[SerializeField] Text			classText		= null;
			[SerializeField] Text			loginText		= null;
			[SerializeField] Text			planText		= null;

			[SerializeField] Global.UI.ButtonEvent	submitButton	= null;

			[SerializeField] UIDragRect[]	drags			= null;

			/// <summary>
			/// inviteSprite marks rows from the invite list and joinSprite marks rows from the join
			/// request list.
			/// </summary>
			[Space(10)] [SerializeField] Sprite	inviteSprite	= null;
			[SerializeField] Sprite	joinSprite				= null;

			/// <summary>
			/// Applied to the submit button while it is disabled.
			/// </summary>
			[SerializeField] UnityEngine.Material		grayscale		= null;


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
			/// 勧誘できるユーザの設定
			/// </summary>
			//------------------------------------------------
			public void Setup( GuildInviteWaitingUser wUser, UIScrollRect scroll )
			{
				// For invite candidates, the plan comes from the user's own entry.
				int		planType	= wUser.plan_type;
				planText.text		= GuildManager.Data.GetGuildPlanName( planType );

				submitButton.SetImage( inviteSprite, true );

				Setscroll( scroll );
				Setup( wUser.user );
			}

			//------------------------------------------------
			/// <summary>
			/// 申請してきたユーザの設定
			/// </summary>
			//------------------------------------------------
			public void Setup( GuildJoinRequest request, UIScrollRect scroll )
			{
				// For join requests, the plan comes from the request's guild field.
				int		planType	= request.guild.plan_type;
				planText.text		= GuildManager.Data.GetGuildPlanName( planType );

				submitButton.SetImage( joinSprite, true );

				Setscroll( scroll );
				Setup( request.user );
			}

			void Setscroll( UIScrollRect scroll )
			{
				for ( int i = 0; i < drags.Length; ++i )
				{
					drags[i].uiScrollRect = scroll;
				}
			}

			void Setup( User user )
			{
				userId					= user.id;
				userName.text			= user.name;
				userTitle.text			= user.title.name;
				userRank.text			= user.rank.ToString();
				classText.text			= user.pvp_class;
				loginText.text			= user.last_login;

				// Clearing enabled makes SetFace load the new user's face instead of keeping a
				// face from a reused row.
				faceIcon.enabled		= false;
				faceIcon.texture		= null;

				weaponId				= user.leader_weapon_id;
				GuildManager.Asset.LoadWeaponFace( weaponId );

				this.SetFace(false);
			}

			//------------------------------------------------
			/// <summary>
			/// サブミットボタンの有効／無効
			/// </summary>
			//------------------------------------------------
			public void EnableSubmitButton( bool value )
			{
				this.submitButton.SetTaboo( !value );
				// A null material puts back the button's default look.
				this.submitButton.SetMaterial( ( value ) ? null : grayscale );
			}

			//------------------------------------------------
			/// <summary>
			/// 武器ほーむ表示
			/// </summary>
			//------------------------------------------------
			void SetFace( bool tween )
			{
				// While the face is shown, the per-frame call returns at once.
				if ( faceIcon.enabled )
				{
					return;
				}

				faceIcon.texture = GuildManager.Asset.GetWeaponFace( weaponId );
				// A null texture means it is not loaded yet, and Update retries the next frame.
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
			/// ユーザー情報ボタン
			/// </summary>
			//------------------------------------------------
			public void OnStatus()
			{
				PlayerStatus.Manager.Show( userId );
			}

			//------------------------------------------------
			/// <summary>
			/// 勧誘・申請ボタン
			/// </summary>
			//------------------------------------------------
			public void OnSubmit()
			{
				// The same field receives both invite and join targets; which action follows is
				// decided outside this row.
				GuildManager.State.UserId = userId;
			}
		}
	}
}
