/*
 * Shows the current user's own member card above a scrolling list of the guild's roles. Setup
 * finds the user's GuildUser from State.UserId and shows it on the card with a null scroll rect
 * and the edit button disabled. It then sizes the scroll to MyGuild.guild_roles. OnUpdateItem
 * fills each RoleItem by index and skips null roles and rows without a RoleItem.
 */
namespace Guild.UI
{
	using Nordatro.UI;
	using UnityEngine;

	/// <summary>
	/// ギルドの役職一覧
	/// </summary>
	public class GuildRole : MonoBehaviour
	{
		[SerializeField]
		private MemberItem member = null;

		[SerializeField]
		private InfiniteScroll scroll = null;

		[SerializeField]
		private UIScrollRect scrollRect = null;

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}


		public void Setup()
		{
			// ユーザーID
			int userId = GuildManager.State.UserId;

			// ギルドユーザーID
			Model.GuildUser guildUser = GuildManager.Data.GetGuildUser(userId);

			// 自分のIDであるユーザー情報を設定。編集ボタンを押してはいけないので、第二引数はnull
			this.member.Setup(guildUser, null);

			// 自分のユーザーです、をアピールするかのように
			this.member.EnableEditButton(false);

			// 役職リストをスクロールに渡す
			this.scroll.Setup( GuildManager.Data.MyGuild.guild_roles.Length );
		}

		public void OnUpdateItem(int index, GameObject obj)
		{
			Model.Guild_Role role = GuildManager.Data.MyGuild.guild_roles[index];

			RoleItem item = obj.GetComponent<RoleItem>();
			if (item != null && role != null)
			{
				item.Setup(role, this.scrollRect);
			}
		}



	}
}
