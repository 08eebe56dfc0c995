/*
 * Keeps the multiplayer room in sync by polling the server. Each pass waits a retry delay, sends
 * this player's damage and own sync actions together with a pause status, and waits up to six
 * seconds for a reply. It then applies the room's enemy actions, damages and member statuses.
 * OnUpdate steps one DamageLoad iterator at a time and starts a new one when the last finishes, so
 * passes never overlap. Polling stops while IsApiEnable is false, turns that flag off when there
 * is no friend, and does nothing in debug mode.
 */
namespace BattleEngine.Task.Friend
{
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;
	using CodeStage.AntiCheat.ObscuredTypes;
	using BattleEngine;
	using BattleEngine.UI;
	using Model;

	public partial class ActionApi : FriendActionTask
	{
		private IEnumerator enumerator;
		private float waitTime;

		protected override string info
		{
			get { return "Api"; }
		}

		protected override void OnUpdate()
		{
			if (!state.IsApiEnable)
			{
				this.enumerator = null;
				return;
			}
			if (!BattleManager.Data.Friend.IsFriend)
			{
				state.IsApiEnable = false;
				return;
			}
			if (BattleManager.IsDebug)
			{
				return;
			}

			if (this.enumerator != null)
			{
				// A finished pass, including one that timed out, is replaced by a new one that
				// first waits RetrySec.Friend; only the first pass, or the first after a disable,
				// starts with no delay.
				if (!this.enumerator.MoveNext())
				{
					var time = BattleManager.Data.Basic.RetrySec.Friend;
					this.enumerator = DamageLoad(time);
				}
			}
			if (this.enumerator == null)
			{
				this.enumerator = DamageLoad(0f);
			}
		}

		// 通信データ更新
		private IEnumerator DamageLoad(float waitTime)
		{
			// リトライ時間分待機
			if (0 < waitTime)
			{
				var time = Time.realtimeSinceStartup + waitTime;
				while (Time.realtimeSinceStartup < time)
				{
					yield return null;
				}
			}

			// ダメージ送信用パケット作成
			var roomId = (int)BattleManager.Data.Basic.RoomId;
			var damages = CreateDamageData();
			var actions = CreateSyncActionData();
			// A time scale of zero is reported to the server as paused.
			var memberStatus = 0f < Time.timeScale ? ApiCall.RoomMemberStatus.Normal : ApiCall.RoomMemberStatus.Pause;

			// ダメージ情報の更新を通知する
			var isApi = true;
			Room_DamageList roomData = null;
			// The callback stores the reply and clears isApi; a null reply leaves nothing to
			// apply.
			ApiCall.UpdateMultiBattleDamages(roomId, damages, memberStatus, actions, (call) =>
			{
				roomData = call;
				isApi = false;
			});

			// 通信中なら待機する
			const float TIMEOUT_SEC = 6f;
			// The deadline uses real time, so it still runs out while the time scale is zero; on a
			// timeout the pass ends and the next one starts after the retry wait.
			var timeout = TIMEOUT_SEC + Time.realtimeSinceStartup;
			while (isApi)
			{
				if (timeout < Time.realtimeSinceStartup)
				{
					// レスポンス途絶
					yield break;
				}

				yield return null;
			}

			if (roomData != null)
			{
				// On NoOwner, only the retreat menu is shown; ShowRetreatMenu turns IsApiEnable
				// off, and that stops further polls.
				if ("NoOwner" == roomData.room_status)
				{
					// オーナー退出による退出：撤退メニューの表示以外の処理をしない
					var menu = ShowRetreatMenu();
					while (menu.MoveNext())
					{
						yield return null;
					}
					yield break;
				}

				// サーバーが持つ敵行動のキャッシュ更新
				if (!roomData.enemy_recoveries.IsNullOrEmpty())
				{
					var actionUpdate = SyncEnemyAction(roomData);
					while (actionUpdate.MoveNext())
					{
						yield return null;
					}
				}

				// ダメージの更新
				if (!roomData.room_damages.IsNullOrEmpty())
				{
					var damageUpdate = DamageUpdate(roomData);
					while (damageUpdate.MoveNext())
					{
						yield return null;
					}
				}

				// メンバー状態の更新
				if (!roomData.room_members.IsNullOrEmpty())
				{
					var statusUpdate = StatusUpdate(roomData);
					while (statusUpdate.MoveNext())
					{
						yield return null;
					}
				}
			}
		}

		// ダメージ送信のパケットを作る
		private ApiCall.MultiBattleDamage[] CreateDamageData()
		{
			// Only enemies with a positive PlayerDamageSum go into the packet, so an empty array
			// means no cached enemy has a positive sum.
			var sendDamage = 0L;
			var resultDamages = new List<ApiCall.MultiBattleDamage>();

			var cacheEnemies = BattleManager.Data.Wave.EnemyCash;
			foreach (var cacheEnemy in cacheEnemies)
			{
				sendDamage = cacheEnemy.Value.Data.PlayerDamageSum;
				if (0 < sendDamage)
				{
					var damage = new ApiCall.MultiBattleDamage();
					damage.quest_wave_enemy_id = cacheEnemy.Key;
					damage.damage = sendDamage;
					resultDamages.Add(damage);
				}
			}

			return resultDamages.ToArray();
		}

		// 状態変化のパケットを作る
		private Room_EnemyRecovery[] CreateSyncActionData()
		{
			var results = new List<Room_EnemyRecovery>();
			var userId = (int)BattleManager.Data.Basic.UserId;

			var cacheEnemies = BattleManager.Data.Wave.EnemyCash;
			foreach (var cacheEnemy in cacheEnemies)
			{
				var syncActions = cacheEnemy.Value.Data.Behavior.SyncActions;
				foreach (var syncAction in syncActions)
				{
					// Only sync actions recorded under this player's user id are sent.
					if ((int)syncAction.UserId == userId)
					{
						results.Add(syncAction.ToRoomEnemyRecovery());
					}
				}
			}

			return results.ToArray();
		}

		private IEnumerator ShowRetreatMenu()
		{
			// 演出による停止中は開かない
			while (!BattleManager.SceneState.OpenMenuPermit)
			{
				yield return null;
			}

			// メニューが開きっぱなしの場合は閉じるまで待つ
			while (BattleManager.UI.Root.Menu.IsActiveMenu)
			{
				yield return null;
			}

			var menu = BattleManager.UI.Root.Menu;
			menu.SetTiledBG(true);
			menu.Retreat.SetActive(true);
			// The retreat menu opens with an empty completion callback, and the API flag is
			// cleared right away without waiting for the tween.
			menu.Retreat.ShowTween(() => { });

			state.IsApiEnable = false;
		}

		// サーバーに保存された敵行動データのローカルに反映
		private IEnumerator SyncEnemyAction(Room_DamageList roomData)
		{
			var cacheEnemies = BattleManager.Data.Wave.EnemyCash;
			foreach (var recovery in roomData.enemy_recoveries)
			{
				BattleEngine.Enemy enemy;
				if (!cacheEnemies.TryGetValue(recovery.quest_wave_enemy_id, out enemy))
				{
					continue;
				}

				// 更新してない場合だけ更新
				if (!enemy.Data.Behavior.SyncActions.Any(data => data.IsRegistered(recovery)))
				{
					enemy.Data.Behavior.AddSyncAction(recovery);
				}
			}

			// Finishes in a single step but keeps the iterator shape that DamageLoad steps
			// through.
			yield break;
		}
	}
}
