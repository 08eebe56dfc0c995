/*
 * Shows the ranking reward screen. The reward list is fetched only when AreaBattleManager.Data has
 * none cached. Each reward content of type "Weapon" or "Job" then queues an image load, and the
 * item icon bundle is loaded. The coroutine waits for the asset queue to empty before hiding
 * loading and building the reward list, and OnUpdate steps it once per update.
 */
using UnityEngine;

/// <summary>
/// 報酬アクション
/// </summary>
namespace AreaBattle.Task {

	public class ActionReward : AreaBattleActionTask {

		/// <summary>
		/// イテレータ
		/// </summary>
		private System.Collections.IEnumerator enumerator;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ActionReward()
		{
		}

		/// <summary>
		/// 情報
		/// </summary>
		protected override string info {
			get {
				return "Reward";
			}
		}

		/// <summary>
		/// 実行開始
		/// </summary>
		protected override void OnExecute()
		{
			this.enumerator = LoadReward();
		}

		/// <summary>
		/// 実行中
		/// </summary>
		protected override void OnUpdate()
		{
			if( this.enumerator != null ) {
				if( this.enumerator.MoveNext() == false ) {
					this.enumerator = null;
				}
			}
		}



		/// <summary>
		/// ランキング報酬読み込み
		/// </summary>
		private System.Collections.IEnumerator LoadReward()
		{
			Nordatro.SceneFront.TryShowLoading( true, true );

			AreaBattleData data = AreaBattleManager.Data;
			AreaBattleAsset asset = AreaBattleManager.Asset;
			if( data.RankingRewards == null ) {
				// API通信
				Model.PvpRankingReward[] rewards = null;
				ApiCall.GetPvpRankingRewards( call => {
					rewards = call.pvp_ranking_rewards;
				} );
				while( rewards == null ) {
					yield return null;
				}
				data.SetRankingRewards( rewards );
			}

			// アセットキャッシュ
			foreach( var reward in data.RankingRewards ) {
				foreach( var contents in reward.pvp_ranking_reward_contents ) {
					// Content types other than the two strings checked here queue nothing.
					if( contents.content_type == "Weapon" ) {
						asset.LoadEnqueueWeaponStandS1( contents.content_texture_id );
					}
					if( contents.content_type == "Job" ) {
						asset.LoadEnqueueNPCCircle( contents.content_texture_id );
					}
				}
			}

			// アイテム読み込み
			var itemIcon = new AssetLoad.ItemIcon();
			var itemLoad = itemIcon.LoadBundle();
			while( itemLoad.MoveNext() ) {
				yield return null;
			}

			// Queued loads are only enqueued above and run on their own, so this wait makes sure
			// every reward image is ready before SetupList.
			while( asset.IsLoadQueue ) {
				yield return null;
			}
			Nordatro.SceneFront.TryShowLoading( false, true );

			// 画面初期化
			AreaBattleManager.UI.AreaImage.SetActive( false );
			AreaBattleManager.UI.WorldMap.SetActive( false );
			AreaBattleManager.UI.AreaTop.SetActive( false );
			AreaBattleManager.UI.RankReward.SetActive( true );
			AreaBattleManager.UI.RankReward.SetupList();
			AreaBattleManager.Front.TopicPath.SetPath( "魔闘ランキング報酬" );

			Nordatro.SoundController.PlayBGM( Nordatro.Sound.BGM.PvPClose );

			// ヘッダー更新
			Nordatro.SingletonMonoBehaviour<Global.UI.Manager>.TryAction(
				manager => {
					manager.HeaderText.SetTips( Nordatro.Data.HeaderTips.PvpRankReward );
				}
			);
		}

	}

}
