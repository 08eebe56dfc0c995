/*
 * Shows the guild members in sorted order. Setup has GuildManager.Data rebuild its sorted id list
 * and sizes the scroll to match. OnUpdateItem maps each row index to an id in SortGuildUserIds,
 * and then maps that id to a GuildUser.
 */
namespace Guild.UI
{
	using Nordatro.UI;
	using UnityEngine;

	/// <summary>
	/// ギルドメンバー一覧
	/// </summary>
	public class GuildMember : MonoBehaviour
	{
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
			// ギルドマネージャのギルドメンバーIDソートID リストを取得
			int[] guildUserIds = GuildManager.Data.UpdateGridUserSort();

			// リストの数だけスクロールで設定
			this.scroll.Setup(guildUserIds.Length);
		}

		public void OnUpdateItem(int index, GameObject obj)
		{
			// ギルドマネージャのギルドメンバーIDソートIDを取得
			// これでギルドのメンバーIDを取得
			int guildUserId = GuildManager.Data.SortGuildUserIds[index];

			// ギルドユーザーIDを探す
			Model.GuildUser guildUser = GuildManager.Data.GetGuildUser(guildUserId);

			MemberItem item = obj.GetComponent<MemberItem>();
			// A row is left unchanged if its id has no GuildUser or the row has no MemberItem.
			if (item != null && guildUser != null)
			{
				item.Setup(guildUser, this.scrollRect);
			}
		}

		/// <summary>
		/// Only opens the sort panel, and the list is not rebuilt here.
		/// </summary>
		public void OnSort()
		{
			GuildManager.Front.MemberSort.SetActive(true);
		}
	}
}
