/*
 * Lists the joinable guilds from GuildManager.Data.Guilds. Setup sizes the scroll to that array
 * and shows the empty notice when it has no entries, and OnUpdateItem fills each row's
 * GuildJoinItem by index.
 */
namespace Guild.UI
{
	using UnityEngine;

	/// <summary>
	/// 加入ギルド一覧画面
	/// </summary>
	public class GuildJoinList : MonoBehaviour
	{
		[SerializeField]
		private InfiniteScroll scroll = null;

		[SerializeField]
		private GameObject noGuild = null;

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		public void Setup()
		{
			int itemCount = GuildManager.Data.Guilds.Length;

			this.scroll.Setup(itemCount);

			// With 0 guilds the noGuild object is shown, and with any other count it is hidden.
			this.noGuild.SetActive(itemCount == 0);
		}

		public void OnUpdateItem(int index, GameObject obj)
		{
			Model.Guild[] guilds = GuildManager.Data.Guilds;

			GuildJoinItem item = obj.GetComponent<GuildJoinItem>();
			item.Setup(guilds[index]);
		}
	}
}
