/*
 * Holds the guild API responses and derives lookups from them: the player's guild, search or
 * invite results, members, invite candidates and join requests. Each Set method stores one
 * response. The plan, role and shuffle helpers read MyGuild, so SetMyGuild must run first. Sorted
 * member IDs and filtered invite IDs are computed on request and kept as snapshots beside their
 * source arrays. SetMyGuild also writes the current guild id into GameData.GuildID.
 */
using System.Linq;

using Nordatro;
using Menu;
using Model;
using UnityEngine;

namespace Guild
{
	public class Guild_JoinType
	{
		public int id;
		public string name;
	}
}

namespace Guild
{
	/// <summary>
	/// ギルドAPIのデータを保持
	/// </summary>
	public class GuildData
	{
		/// <summary>
		/// Fixed join types: id 0 means none specified, 1 automatic approval and 2 manual approval.
		/// DefaultGuildJoinType picks id 1.
		/// </summary>
		public static Guild_JoinType[] JoinTypes =
		{
			new Guild_JoinType(){ id = 0, name = "指定なし" },
			new Guild_JoinType(){ id = 1, name = "自動承認" },
			new Guild_JoinType(){ id = 2, name = "手動承認" },
		};

		// ギルドのデータ(Get seltarex /my/guild)
		public MyGuild MyGuild { get; private set; }

		// 検索結果(Post seltarex /guild/search)、ギルド加入申請一覧(seltarex /my/guild_invite)
		public Model.Guild[] Guilds { get; private set; }

		// ギルドコメントのランダム表示キャラ
		public GuildCharacter TopCharacter { get; private set; }
		// ライブ情報ボードのランダム表示キャラ
		public GuildCharacter RecruitCharacter { get; private set; }
		// 勧誘ボードのランダム表示キャラ
		public GuildCharacter RequestCharacter { get; private set; }
		// 紋章のランダム表示キャラ
		public GuildCharacter EmblemCharacter { get; private set; }

		// ギルドメンバー一覧(Get seltarex /my/guild/users)
		public GuildUser[] GuildUsers { get; private set; }

		// ギルド管理でメンバー招待するユーザー一覧(Get seltarex /my/guild/invite/users)
		public GuildInviteWaitingUser[] InviteUsers { get; private set; }
		// ギルド申請一覧(Post seltarex /my/guild/join_request/users)
		public GuildJoinRequest[] RequestUsers { get; private set; }

		/* Public */

		// ギルドメニュのメンバー一覧ソート設定
		public Nordatro.Sort.GuildMemberSort MemberSort { get; set; }
		// GuildUsers配列の指標となるソートしたIDsの配列、初回タッチから最後までタッチしないとGuildUsersの参照データが邪魔になるので
		public int[] SortGuildUserIds { get; private set; }
		// ギルド管理のメンバー招待の派遣タイプ毎の絞り込みのIDs、最後までタッチしないとInviteUsersの参照データが邪魔になるので
		public int[] FilterInviteUserIds { get; private set; }

		// GuildパラメータからGuildDetailを持っている
		public GuildDetail GuildDetail
		{
			// Dereferences MyGuild, so every member reading GuildDetail or Guild needs SetMyGuild
			// with non-null data first. Otherwise a NullReferenceException is thrown.
			get	{ return MyGuild.guild_detail; }
		}

		// GuildDetailの中のGuild
		public Model.Guild Guild
		{
			get	{ return GuildDetail == null ? null : GuildDetail.guild; }
		}

		public void SetMyGuild(MyGuild data)
		{
			this.MyGuild = data;

			// A response with no detail or no guild records guild id 0.
			GameData.GuildID = Guild == null ? 0 : Guild.id;
		}

		public void GuildUpdateResult(GuildUpdateResult result)
		{
			if (GuildDetail != null) 
			{
				// Only the guild object inside the detail is replaced. Other detail fields, such
				// as guild_emblems, are kept.
				GuildDetail.guild = result.guild;
			}
		}

		/// <summary>
		/// キャラ入れ換え、入れ換え可能な物がなかったらfalseが帰る
		/// </summary>
		public bool ShuffleTopCharacters()
		{
			// Each shuffle passes a category string that must equal the category values in
			// MyGuild.characters. The current character is kept when no other character matches.
			var change = ShuffleCharacters("Top", TopCharacter);
			if (change != null)
			{
				TopCharacter = change;
				return true;
			}
			return false;
		}

		public bool ShuffleRecruitCharacters()
		{
			var change = ShuffleCharacters("SearchMember", RecruitCharacter);
			if (change != null)
			{
				RecruitCharacter = change;
				return true;
			}
			return false;
		}

		public bool ShuffleRequestCharacters()
		{
			var change = ShuffleCharacters("JoinRequest", RequestCharacter);
			if (change != null)
			{
				RequestCharacter = change;
				return true;
			}
			return false;
		}

		public bool ShuffleEmblemCharacter()
		{
			var change = ShuffleCharacters("EmblemInvest", EmblemCharacter);
			if (change != null)
			{
				EmblemCharacter = change;
				return true;
			}
			return false;
		}

		// 現在のキャラ以外で、同じカテゴリに入っているリストをランダムで返す
		private GuildCharacter ShuffleCharacters(string category, GuildCharacter current)
		{
			// The query is lazy, so both filters run again for Count and ElementAt. For example,
			// with three "Top" characters and current being one of them, len is 2. Range(0, 2)
			// excludes its upper bound and returns 0 or 1, picking one of the other two. If
			// current is the only match, len is 0 and null is returned.
			var match = MyGuild.characters.Where(c => c.category == category);

			if (current != null)
			{
				match = match.Where(c => c.id != current.id);
			}

			var len = match.Count();

			if (0 < len)
			{
				int i = UnityEngine.Random.Range(0, len);
				return match.ElementAt(i);
			}
			return null;
		}

		// 最初の派遣プラン、ギルド作成で使用
		public Guild_PlanType DefaultGuildPlanType()
		{
			// The first server-provided plan type is the default. The result is null when MyGuild
			// is unset or has no plan types.
			if (MyGuild != null && 0 < MyGuild.guild_plan_types.Length)
			{
				return MyGuild.guild_plan_types[0];
			}
			return null;
		}
		// 指定 Idの派遣プラン名前、ギルド作成で使用
		public string GetGuildPlanName(int id)
		{
			if (MyGuild != null)
			{
				var plan = MyGuild.guild_plan_types.FindData((Guild_PlanType t) => t.id == id);
				// An unknown id gives "指定なし" (none specified), whereas no MyGuild at all gives an
				// empty string.
				return plan == null ? "指定なし" : plan.name;
			}
			return string.Empty;
		}
		// 最初の加入タイプ、ギルド作成で使用
		public Guild_JoinType DefaultGuildJoinType()
		{
			return JoinTypes.FindData((Guild_JoinType t) => t.id == 1);
		}
		// 指定 Idの加入タイプ名前、ギルド作成で使用
		public string GetGuildJoinName(int id)
		{
			var type = JoinTypes.FindData((Guild_JoinType t) => t.id == id);
			return type == null ? "指定なし" : type.name;
		}

		/* ギルド加入 */

		public void SetGuildSearch(GuildSearchResult result)
		{
			Guilds = result.guilds;
		}
		public void SetInviteResult(GuildWaitForInviteResult result)
		{
			// Writes into the cached MyGuild in place, so MyGuild must already be set.
			MyGuild.guild_invite_waiting_user = result.guild_invite_waiting_user;
		}
		public void SetGuildInvite(GuildInviteList list)
		{
			// Each invite is reduced to its guild. Search results and invites share Guilds, so
			// whichever was set last is what Guilds holds.
			Guilds = list.guild_invites
				.Select((GuildInvite i) => i.guild)
				.ToArray();
		}

		/* ギルド紋章 */

		// 現在の紋章、レベル
		public EmblemLevel GetEmblemLevel(GuildEmblem gEmblem)
		{
			// Matches on both the emblem id and the current level of the guild's emblem.
			return MasterData.EmblemLevels.FindData((EmblemLevel el) => el.emblem_id == gEmblem.emblem.id && el.level == gEmblem.level);
		}
		public EmblemLevel MinEmblemLevel(int id)
		{
			// The minimum and maximum are taken by level among entries for one emblem. For
			// example, with levels 1 to 5, MinEmblemLevel returns the level 1 entry and
			// MaxEmblemLevel the level 5 entry.
			return MasterData.EmblemLevels
				.Where((EmblemLevel el) => el.emblem_id == id)
				.FindMin((EmblemLevel el) => el.level);
		}
		public EmblemLevel MaxEmblemLevel(int id)
		{
			return MasterData.EmblemLevels
				.Where((EmblemLevel el) => el.emblem_id == id)
				.FindMax((EmblemLevel el) => el.level);
		}

		/* ギルドメンバー一覧 */

		public void SetGuildUserList(GuildUserList list)
		{
			GuildUsers = list.guild_users;
		}
		// ソートの初回タッチ時に呼ばれるように実装したのでその時、また更新ボタンタッチ時にも呼ぶ
		public int[] UpdateGridUserSort()
		{
			// Sorts by the current MemberSort and keeps the IDs as a snapshot. The displayed order
			// stays fixed until this is called again.
			int[] newIds = GuildUsers.SortIds(MemberSort);
			SortGuildUserIds = newIds;
			return newIds;
		}

		public GuildUser GetGuildUser(int userId)
		{
			return GuildUsers.FindData((GuildUser gu) => gu.user_id == userId);
		}

		public Guild_Role GetGuildRole(int roleId)
		{
			return MyGuild.guild_roles.FindData((Guild_Role gr) => gr.id == roleId);
		}

		/* ギルド管理でメンバー招待 */
		public void SetGuildInviteWaitingUserList(GuildInviteWaitingUserList list)
		{
			InviteUsers = list.guild_invite_waiting_users;
		}
		public int[] SetFilterInviteUserList(int planType)
		{
			var iEnumUsers = InviteUsers.AsEnumerable();
			// A planType of 0 or less applies no filter and returns the ids of all waiting users.
			if (0 < planType)
			{
				iEnumUsers = iEnumUsers.Where((GuildInviteWaitingUser iu) => iu.plan_type == planType);
			}
			int[] ids = iEnumUsers
				.Select((GuildInviteWaitingUser iu) => iu.user.id)
				.ToArray();
			FilterInviteUserIds = ids;
			return ids;
		}

		/* ギルド管理で申請一覧 */
		public void SetGuildJoinRequestList(GuildJoinRequestList list)
		{
			RequestUsers = list.guild_join_requests;
		}

		/* ギルド管理で紋章投資 */
		public void SetGuildInvestResult(GuildInvestResult result)
		{
			// 持ち星、ギルドのプラチナ数は別のとこのも取得してるのでどのみち関係するシーンはキャッシュを更新
			UserManager.platinum = result.platinum_amount;
			// Replaces only the emblem list inside the cached guild detail, which must exist.
			MyGuild.guild_detail.guild_emblems = result.guild_emblems;
		}

		/* 全体アセット解放 */
		public void Clear()
		{
			// Resets MyGuild, Guilds, TopCharacter, the member list and its sort. The other cached
			// arrays and characters keep their values.
			MyGuild = null;
			Guilds = null;

			TopCharacter = null;

			GuildUsers = null;
			SortGuildUserIds = null;
			// The sort setting returns to the value held in SortMenuData.
			MemberSort = SortMenuData.GuildMemberSort;
		}
	}
}
