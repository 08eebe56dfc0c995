/*
 * Lists join requests to the guild in an InfiniteScroll, one RecruitItem row per entry of
 * GuildManager.Data.RequestUsers. Setup clears the lock set and sizes the scroll to the request
 * count. SetLockUser records a user already handled and redraws, so that user's submit button
 * turns gray.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Nordatro.UI;
using Global;
using Model;

namespace Guild
{
	namespace UI
	{
		//----------------------------------------------------
		/// <summary>
		/// メンバー申請一覧
		/// </summary>
		//----------------------------------------------------
		public class MemberRequest : MonoBehaviour
		{
			[SerializeField] InfiniteScroll	scroll		= null;
			[SerializeField] UIScrollRect	scrollRect	= null;
			[SerializeField] GameObject		noMember = null;

			HashSet<int>	lockUserIds = new HashSet<int>();

			public void SetActive( bool value )
			{
				this.gameObject.SetActive( value );
			}

			public void Setup()
			{
				this.lockUserIds.Clear();

				int	count = GuildManager.Data.RequestUsers.Length;
				scroll.Setup( count );
				// A count of 0 shows the empty placeholder instead of rows.
				this.noMember.SetActive( count == 0 );
			}

			public void SetLockUser( int userId )
			{
				this.lockUserIds.Add( userId );
				// A redraw is enough: OnUpdateItem reads the lock set each time it draws a row.
				this.Refresh();
			}

			//----------------------------------------------------
			// リフレッシュ
			//----------------------------------------------------
			public void Refresh()
			{
				scroll.Refresh();
			}

			//----------------------------------------------------
			// カードリスト用
			//----------------------------------------------------
			public void OnUpdateItem( int index, GameObject obj )
			{
				Model.GuildJoinRequest	request = GuildManager.Data.RequestUsers[ index ];

				RecruitItem item = obj.GetComponent<RecruitItem>();
				if ( request != null && item != null )
				{
					item.Setup( request, scrollRect );
					// The lock is keyed by the requesting user's id, not by the request.
					item.EnableSubmitButton( !lockUserIds.Contains( request.user.id ) );
				}
			}
		}
	}
}
