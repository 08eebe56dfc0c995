/*
 * Runs the member sort menu. Each order button saves that order, rebuilds the member list and then
 * starts the closing animation. Update deactivates the menu only after a close has been requested
 * and the "Hide" state has played to its end.
 */
using UnityEngine;
using UnityEngine.UI;

using Global.UI;

using Model;

namespace Guild
{
	namespace UI
	{
		//----------------------------------------------------
		/// <summary>
		/// メンバーソート
		/// </summary>
		//----------------------------------------------------
		public class MemberSort : MonoBehaviour
		{
			[SerializeField] Animator	animator	= null;

			AnimatorStateInfo	info;

			public void SetActive( bool value )
			{
				this.gameObject.SetActive( value );
			}

			void Update()
			{
				// Checking the "IsHide" flag first limits the state check to menus that are
				// closing.
				if (this.animator.isActiveAndEnabled && this.animator.GetBool("IsHide"))
				{
					info = this.animator.GetCurrentAnimatorStateInfo(0);
					if (info.IsName("Hide") && 1f <= info.normalizedTime)
					{
						this.SetActive(false);
					}
				}
			}

			/// <summary>
			/// クローズ
			/// </summary>
			public void OnClose()
			{
				// Sets the flag only if it is not already set, so repeated taps do not set it
				// again.
				if (!this.animator.GetBool("IsHide"))
				{
					this.animator.SetBool("IsHide", true);
				}
			}

			/// <summary>
			/// 主体ポイント順
			/// </summary>
			public void OnContribute()
			{
				this.SetOrder(Nordatro.Sort.GuildMemberSort.Order.Contribute);
				this.OnClose();
			}

			/// <summary>
			/// 所属日数順
			/// </summary>
			public void OnDays()
			{
				this.SetOrder(Nordatro.Sort.GuildMemberSort.Order.Days);
				this.OnClose();
			}

			/// <summary>
			/// ランク順
			/// </summary>
			public void OnRank()
			{
				this.SetOrder(Nordatro.Sort.GuildMemberSort.Order.Rank);
				this.OnClose();
			}

			/// <summary>
			/// 最終ログイン順
			/// </summary>
			public void OnLogin()
			{
				this.SetOrder(Nordatro.Sort.GuildMemberSort.Order.Login);
				this.OnClose();
			}

			/// <summary>
			/// 並び替え設定の保存
			/// </summary>
			void SetOrder(Nordatro.Sort.GuildMemberSort.Order order)
			{
				// The chosen order is set on the sort settings from GuildManager.Data and stored
				// in SortMenuData.GuildMemberSort before GuildMember.Setup rebuilds the list.
				Nordatro.Sort.GuildMemberSort	sort = GuildManager.Data.MemberSort;
				sort.order = order;
				Nordatro.SortMenuData.GuildMemberSort = sort;
				GuildManager.UI.GuildMember.Setup();
			}
		}
	}
}
