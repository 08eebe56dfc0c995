/*
 * Lists users who can be invited, filtered by guild plan type, in an InfiniteScroll. ListSetup has
 * GuildManager.Data build the filtered id list, sizes the scroll to it and updates the empty
 * placeholder and plan label. OnUpdateItem maps each visible row index to a user id and then to
 * that user's invite entry. Ids in lockUserIds have already been acted on, and their submit
 * buttons are disabled when rows redraw.
 */
using System;
using System.Collections.Generic;
using Nordatro.UI;
using Model;

using UnityEngine;

namespace Guild
{
	namespace UI
	{
		//----------------------------------------------------
		/// <summary>
		/// メンバー勧誘一覧
		/// </summary>
		//----------------------------------------------------
		public class MemberRecruit : MonoBehaviour
		{
			[SerializeField] InfiniteScroll		scroll = null;

			[SerializeField] UIScrollRect		scrollRect = null;
			[SerializeField] GameObject			noMember = null;
			[SerializeField] UnityEngine.UI.Image planLabel = null;
			[SerializeField] Sprite[]			planSprite = null;

			/// <summary>
			/// Setup resets this to 0, so each opening starts with the same filter.
			/// </summary>
			int currentPlanType = 0;	// 絞り込み中のギルドプランタイプ

			HashSet<int>	lockUserIds = new HashSet<int>();

			public void SetActive( bool value )
			{
				this.gameObject.SetActive( value );
			}

			public void Setup()
			{
				this.currentPlanType = 0;
				this.lockUserIds.Clear();

				this.ListSetup();
			}

			public void SetLockUser( int userId )
			{
				this.lockUserIds.Add( userId );
				this.Refresh();
			}

			void ListSetup()
			{
				// This must run before rows are drawn, because OnUpdateItem indexes
				// FilterInviteUserIds by row.
				int[]	filterUserIds = GuildManager.Data.SetFilterInviteUserList( this.currentPlanType );
				scroll.Setup( filterUserIds.Length );
				this.noMember.SetActive( filterUserIds.Length == 0 );

				planLabel.sprite = planSprite.TryFindIndex(currentPlanType);
				// The label is hidden when no sprite is found for the current plan type.
				planLabel.enabled = (planLabel.sprite != null);
			}

			public void OnUpdateItem( int index, GameObject obj )
			{
				int	userId = GuildManager.Data.FilterInviteUserIds[ index ];

				// If the invite entry or the RecruitItem is missing, the row is left unchanged.
				GuildInviteWaitingUser iUser = GuildManager.Data.InviteUsers.FindData(iu => iu.user.id == userId );
				RecruitItem item = obj.GetComponent<RecruitItem>();
				if ( iUser != null && item != null )
				{
					item.Setup( iUser, scrollRect );
					item.EnableSubmitButton( !lockUserIds.Contains( userId ) );
				}
			}

			//----------------------------------------------------
			// メンバー絞り込み
			//----------------------------------------------------
			public void OnPlanSelect()
			{
				// PlanSelect passes the chosen type to SetPlanType, which rebuilds the list.
				GuildManager.Front.PlanSelect.Show( SetPlanType );
			}

			void SetPlanType( int planType )
			{
				this.currentPlanType = planType;
				this.ListSetup();
			}

			//----------------------------------------------------
			// リフレッシュ
			//----------------------------------------------------
			public void Refresh()
			{
				// Redraws the existing rows without recomputing the filtered list.
				scroll.Refresh();
			}
		}
	}
}
