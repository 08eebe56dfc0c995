/*
 * Resets the area battle scene to an idle state and routes onward once the scene has loaded. On
 * execute it hides every panel, the topic path and the back button, and clears ranking, assets and
 * data. It also clears the FSM return key and fixes the open state to AreaBattle. Each update
 * after the scene loads, it sends the FSM event matching the current open state; OnStop updates
 * the header label.
 */
using UnityEngine;
using P31RestKit;

using Model;
using AreaBattle.UI;
using Global.UI;

using Nordatro;

/// <summary>
/// 待機アクション
/// </summary>
namespace AreaBattle.Task {
	public class ActionStandby : AreaBattleActionTask {

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ActionStandby()
		{
		}

		/// <summary>
		/// 情報
		/// </summary>
		protected override string info {
			get {
				return "Standby";
			}
		}

		/// <summary>
		/// 実行開始
		/// </summary>
		protected override void OnExecute()
		{
			base.OnExecute();

			// 画面非表示
			AreaBattleManager.UI.WorldMap.SetActive( false );
			AreaBattleManager.UI.AreaImage.SetActive( false );
			AreaBattleManager.UI.AreaTop.SetActive( false );
			AreaBattleManager.UI.AreaMove.SetActive( false );
			AreaBattleManager.UI.BattleMatch.SetActive( false );
			AreaBattleManager.UI.DefensePolicy.SetActive( false );
			AreaBattleManager.UI.AreaRanking.SetActive( false );
			AreaBattleManager.UI.TotalRanking.SetActive( false );
			AreaBattleManager.UI.FirstRankers.SetActive( false );
			AreaBattleManager.UI.RankReward.SetActive( false );

			// 統一戦TOP
			AreaBattleManager.Front.TopicPath.SetActive( false );

			// 戻るボタン
			AreaBattleManager.Front.BackButton.SetActive( false );

			// ランキング解放
			AreaBattleManager.Ranking.Clear();
			AreaBattleManager.Ranking.SetActive( false );

			// アセット破棄
			AreaBattleManager.Asset.Clear();

			// My情報破棄
			AreaBattleManager.Data.Clear();

			// 遷移先の状態を固定
			AreaBattleManager.FSM.SetPreviousKey( EventKey.None );

			// 状態を固定
			AreaBattleManager.SetOpenState( OpenState.AreaBattle, null );
		}

		/// <summary>
		/// 実行中
		/// </summary>
		protected override void OnUpdate()
		{
			// Only TopView, TotalRanking, AreaRanking and FirstRankers send an event. Any other
			// open state, including the AreaBattle set on execute, sends nothing, and the task
			// keeps checking each update.
			if( AreaBattleManager.Scene.IsLoad == true ) {
				if( AreaBattleManager.OpenState == OpenState.TopView ) {
					AreaBattleManager.FSM.SendEvent(
						EventKey.TopView
					);
				}
				if( AreaBattleManager.OpenState == OpenState.TotalRanking ) {
					AreaBattleManager.FSM.SendEvent(
						EventKey.TotalRanking
					);
				}
				if( AreaBattleManager.OpenState == OpenState.AreaRanking ) {
					AreaBattleManager.FSM.SendEvent(
						EventKey.AreaRanking
					);
				}
				if( AreaBattleManager.OpenState == OpenState.FirstRankers ) {
					AreaBattleManager.FSM.SendEvent(
						EventKey.FirstRankers
					);
				}
			}
		}

		/// <summary>
		/// 実行停止
		/// </summary>
		protected override void OnStop()
		{
			// ヘッダー更新
			Nordatro.SingletonMonoBehaviour<Global.UI.Manager>.TryAction(
				manager => {
					manager.HeaderButton.ActiveLabel( Global.UI.HeaderLabel.PvP );
				}
			);
		}

	}

}
