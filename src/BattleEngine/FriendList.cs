using System.Collections.Generic;
using System.Linq;
using BattleEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

namespace BattleEngine
{
	/// <summary>
	/// 協力プレイ時のリスト
	/// </summary>
	public class FriendList
	{
		/// <summary>
		/// ソート済み UserIdList
		/// </summary>
		private List<ObscuredInt> orderUserIds = new List<ObscuredInt>();
		/// <summary>
		/// UserId で紐付いたプレイヤリスト (フレンド)
		/// </summary>
		private Dictionary<int, FriendPlayer> friends = new Dictionary<int, FriendPlayer>();

		/// <summary>
		/// ソート済み UserIdList
		/// </summary>
		/// <returns>The user identifiers.</returns>
		public IList<ObscuredInt> OrderUserIds
		{
			// This is the live list, not a copy.
			get { return this.orderUserIds; }
		}

		/// <summary>
		/// 協力プレイ中
		/// </summary>
		/// <value><c>true</c> if is friend; otherwise, <c>false</c>.</value>
		public bool IsFriend
		{
			get { return 0 < this.friends.Count; }
		}

		/// <summary>
		/// 敵に攻撃を受けた
		/// </summary>
		/// <value><c>true</c> if is enemy damage; otherwise, <c>false</c>.</value>
		public bool IsEnemyDamage
		{
			get 
			{
				return this.friends.Any(friend => friend.Value.Data.IsEnemyDamage);
			}
		}

		/// <summary>
		/// 協力プレイヤを取得する
		/// </summary>
		/// <returns>The friend.</returns>
		/// <param name="userID">User I.</param>
		public FriendPlayer GetFriend(int userID)
		{
			FriendPlayer result = null;
			this.friends.TryGetValue(userID, out result);
			return result;
		}

		/// <summary>
		/// ルーム主を取得する
		/// </summary>
		/// <returns>オーナー (存在しない場合 null)</returns>
		public FriendPlayer GetOwner()
		{
			FriendPlayer result = null;
			if (0 < this.orderUserIds.Count) 
			{
				// The first user added counts as the room owner.
				this.friends.TryGetValue(this.orderUserIds[0], out result);
			}
			return result;
		}

		/// <summary>
		/// 最新の攻撃者を取得する
		/// </summary>
		/// <returns>攻撃者</returns>
		public FriendPlayer GetAttacker()
		{
			FriendPlayer result = null;
			// Players are visited by ascending UpdateTime, and the first one hit by an enemy is
			// returned. The result is null when nobody was hit.
			foreach (var friend in this.friends.OrderBy(f => (float)f.Value.Data.UpdateTime)) 
			{
				if (friend.Value.Data.IsEnemyDamage)
				{
					result = friend.Value;
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// フレンドを追加
		/// FriendPlayer.Data のセットアップ終了後に追加して下さい。
		/// </summary>
		/// <param name="player">Player.</param>
		public void Add(FriendPlayer player)
		{
			// Dictionary.Add throws on a duplicate UserId before orderUserIds is touched, so the
			// two collections keep the same members.
			this.friends.Add(player.Data.UserId, player);
			this.orderUserIds.Add(player.Data.UserId);
		}

		/// <summary>
		/// セットアップ
		/// </summary>
		public void Setup()
		{
			// With no players added, the multiplayer display stays inactive.
			if (this.friends.Count == 0) { return; }

			// マルチバトルUI
			MultiBattle multi = BattleManager.UI.Root.Battle.Multi;
			multi.SetActive(true);

			foreach(var friend in this.friends) {
				// The local player gets no friend entry.
				if (!friend.Value.IsMyData)
				{
					// 他プレイヤーだけ
					friend.Value.UIBattle = multi.CreateFriend(friend.Value);
				}
			}
		}
	}
}
