/*
 * Builds the match screen pairing the player with an opponent. Load fetches the player's ranking
 * if it is not cached, then either confirms the opponent chosen through SelectUserId or asks the
 * API to pick one. It then loads both sides' weapon and NPC images, the area images and the world
 * map, and fills both status panels. Reload asks only for a new random opponent and refreshes the
 * opponent side. An error_message on the opponent shows a confirm dialog and sends the FSM back to
 * its previous state.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using P31RestKit;

using Model;
using AreaBattle.UI;
using Global.UI;

using Nordatro;

using Sound = Nordatro.Sound;

/// <summary>
/// マッチアクション
/// </summary>
namespace AreaBattle.Task {

	public class ActionMatch : AreaBattleActionTask {

		/// <summary>
		/// マッチ動作
		/// </summary>
		public enum Type
		{
			/// <summary>
			/// Userリストの読み込み
			/// </summary>
			Load,
			/// <summary>
			/// マッチの見るだけ
			/// </summary>
			View,
			/// <summary>
			/// ランダムでリロード
			/// </summary>
			Reload,
		}
		/// <summary>
		/// 現在の動作
		/// </summary>
		public Type type;

		/// <summary>
		/// リロードフラグ
		/// </summary>
		public bool isReload = false;

		/// <summary>
		/// イテレータ
		/// </summary>
		private IEnumerator enumerator;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ActionMatch()
		{
		}

		/// <summary>
		/// 情報
		/// </summary>
		protected override string info
		{
			get {
				return "Match" + type.ToString();
			}
		}

		/// <summary>
		/// 実行開始
		/// </summary>
		protected override void OnExecute()
		{
			base.OnExecute();
			if( type == Type.Load ) {
				this.enumerator = LoadMatch();
			}
			if( type == Type.Reload ) {
				this.enumerator = ReloadMatch();
			}
			// This runs for every type, including View, where no coroutine starts.
			AreaBattleManager.UI.BattleMatch.ActiveReloadButton( this.isReload );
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
		/// マッチ読み込み
		/// </summary>
		private IEnumerator LoadMatch()
		{
			SceneFront.TryShowLoading( true, true );

			// 自身のリーダー武器読み込み
			MyRanking user = AreaBattleManager.Data.MyRanking;
			// MyRanking is fetched only when it is not cached, and it is stored after the fetch so
			// later runs skip the call.
			if( user == null ) {
				ApiCall.GetMyRanking( call => {
					user = call;
				} );
				while( user == null ) {
					yield return null;
				}
				AreaBattleManager.Data.SetMyRanking( user );
			}

			// 選択ユーザーの情報取得 or ランダム選択
			PvpTargetUser other = null;
			// A positive SelectUserId confirms that specific opponent; zero or below lets the
			// server pick one.
			if( 0 < AreaBattleManager.Data.SelectUserId ) {
				int userId = AreaBattleManager.Data.SelectUserId;
				ApiCall.ConfirmBattleTarget( userId, call => {
					other = call;
				} );
			} else {
				ApiCall.PickUpBattleTarget( call => {
					other = call;
				} );
			}
			while( other == null ) {
				yield return null;
			}
			// Reset right after the reply so that a later Load picks randomly unless an id is set
			// again.
			AreaBattleManager.Data.SelectUserId = 0;

			// On an error, loading is hidden and the coroutine waits for the dialog to close. It
			// then moves the FSM back and stops before storing the target or loading any asset.
			if( string.IsNullOrEmpty( other.error_message ) == false ) {

				bool showMessage = true;
				SceneFront.TryShowLoading( false, true );
				SceneFront.TryShowConfirm( other.error_message, () => {
					showMessage = false;
				});
				while( showMessage ) {
					yield return null;
				}
				AreaBattleManager.FSM.PreviousEvent();
				yield break;
			}

			AreaBattleManager.Data.SetTargetUser( other );

			// アセット読み込み
			AreaBattleAsset asset = AreaBattleManager.Asset;
			// Waits for queued asset loads to drain before starting these sequential loads.
			while( asset.IsLoadQueue ) {
				yield return null;
			}

			var load = asset.LoadUserWeapon( user.pvp_user.weapon_id, false );
			while( load.MoveNext() ) {
				yield return null;
			}

			// The NPC image uses the texture_id of the job's master data entry, looked up by the
			// user's job_id.
			Job jobData = MasterData.GetJob( user.pvp_user.job_id );
			load = asset.LoadUserNPC( jobData.texture_id );
			while( load.MoveNext() ) {
				yield return null;
			}

			load = asset.LoadOtherWeapon( other.pvp_user.weapon_id, false );
			while( load.MoveNext() ) {
				yield return null;
			}

			jobData = MasterData.GetJob( other.pvp_user.job_id );
			load = asset.LoadOtherNPC( jobData.texture_id );
			while( load.MoveNext() ) {
				yield return null;
			}

			Area area = AreaBattleManager.Data.BattleArea;
			load = asset.LoadBattleAreaImage( area.pvp_background_id );
			while( load.MoveNext() ) {
				yield return null;
			}

			// The trespass image loads only when the opponent has emerged; otherwise the overlay
			// passed to SetOverImage is null.
			if( other.emerged == true ) {
				load = asset.LoadTrespassAreaImage( area.pvp_emerged_background_id );
				while( load.MoveNext() ) {
					yield return null;
				}
			}

			load = AreaBattleManager.UI.WorldMap.LoadMap();
			while( load.MoveNext() ) {
				yield return null;
			}

			SceneFront.TryShowLoading( false, true );

			// 画面初期化
			AreaBattleManager.UI.AreaTop.SetActive( false );
			AreaBattleManager.UI.TotalRanking.SetActive( false );
			AreaBattleManager.Ranking.SetActive( false );

			// マッチ画面
			BattleMatch match = AreaBattleManager.UI.BattleMatch;
			match.SetActive( true );

			// 目的地画像設定 ( 通常はT.B.Dになる )
			Texture2D trespassTexture = (other.emerged == true) ? asset.TrespassAreaTexture() : null;
			AreaBattleManager.UI.AreaImage.SetImage( asset.BattleAreaTexture() );
			AreaBattleManager.UI.AreaImage.SetOverImage( trespassTexture );
			AreaBattleManager.UI.WorldMap.SetActive( true );
			AreaBattleManager.UI.WorldMap.SetBlur( true );
			AreaBattleManager.UI.AreaImage.SetActive( true );

			// ステータス表示
			match.UserStatus.SetupData( user.pvp_user );
			match.UserStatus.SetupTexture( asset.UserWeapon(), asset.UserNPC() );

			match.OtherStatus.SetupData( other.pvp_user );
			match.OtherStatus.SetupTexture( asset.OtherWeapon(), asset.OtherNPC() );
			match.OtherStatus.EnableEmerged( other.emerged );

			match.UserStatus.SetShow( true );
			match.OtherStatus.SetShow( true );

			// 推定勝利を戻す
			match.ResetFame();
			match.SetFame( other.estimated_score, 0.6f );

			// バトル制限確認
			match.BattleEnable( user.can_battle );

			// MP不足確認
			match.EmptyMP( user.mp_short );

			// ヘッダー更新
			Nordatro.SingletonMonoBehaviour<Global.UI.Manager>.TryAction(
				manager => {
					manager.HeaderText.SetTips( Nordatro.Data.HeaderTips.PvpBattle );
				}
			);

			// 統一戦戻す
			Nordatro.UI.TopicPath topic = AreaBattleManager.Front.TopicPath;
			topic.SetPath( "魔界統一戦" );

			// BGM再生
			SoundController.PlayBGM( Sound.BGM.PvPOpen );

			this.EndAction();
		}

		/// <summary>
		/// リロード読み込み
		/// </summary>
		private IEnumerator ReloadMatch()
		{
			SceneFront.TryShowLoading( true, true );

			// 選択ユーザーの情報取得 or ランダム選択
			PvpTargetUser other = null;
			ApiCall.PickUpBattleTarget( call => {
				other = call;
			} );

			BattleMatch match = AreaBattleManager.UI.BattleMatch;
			match.OtherStatus.SetShow( false );
			// Hides the opponent panel and sets fame to 0 while the API call is in flight.
			match.SetFame( 0, 0.4f );

			// 相手のパネルが格納されるのを待つ
			while( match.OtherStatus.IsSetup == false ) {
				yield return null;
			}

			// リロード通信待ち
			while( other == null ) {
				yield return null;
			}

			if( string.IsNullOrEmpty( other.error_message ) == false ) {

				bool showMessage = true;
				SceneFront.TryShowLoading( false, true );
				SceneFront.TryShowConfirm( other.error_message, () => {
					showMessage = false;
				});
				while( showMessage ) {
					yield return null;
				}
				AreaBattleManager.FSM.PreviousEvent();
				yield break;
			}

			AreaBattleManager.Data.SetTargetUser( other );

			// アセット読み込み
			AreaBattleAsset asset = AreaBattleManager.Asset;
			while( asset.IsLoadQueue ) {
				yield return null;
			}
			// Only the opponent side and the overlay are reloaded; the player's assets and the
			// area image from Load are reused.
			if( other.emerged == true ) {
				// アセット読み込み
				Model.Area area = AreaBattleManager.Data.BattleArea;
				var loadArea = asset.LoadTrespassAreaImage( area.pvp_emerged_background_id );
				while( loadArea.MoveNext() ) {
					yield return null;
				}
			}

			var load = asset.LoadOtherWeapon( other.pvp_user.weapon_id, false );
			while( load.MoveNext() ) {
				yield return null;
			}

			Job job = MasterData.GetJob( other.pvp_user.job_id );
			load = asset.LoadOtherNPC( job.texture_id );
			while( load.MoveNext() ) {
				yield return null;
			}

			SceneFront.TryShowLoading( false, true );

			// 目的地画像設定 ( 通常はT.B.Dになる )
			Texture2D trespassTexture = ( other.emerged == true ) ? asset.TrespassAreaTexture() : null;
			AreaBattleManager.UI.AreaImage.SetOverImage( trespassTexture );

			// ステータス表示
			match.OtherStatus.SetupData( other.pvp_user );
			match.OtherStatus.SetupTexture( asset.OtherWeapon(), asset.OtherNPC() );
			match.OtherStatus.EnableEmerged( other.emerged );
			match.OtherStatus.SetShow( true );

			// 推定勝利を戻す
			match.SetFame( other.estimated_score, 0.6f );

			this.EndAction();
		}

	}

}
