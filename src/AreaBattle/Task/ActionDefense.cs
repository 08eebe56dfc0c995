/*
 * Drives the defense-plan screen as a task. Load fetches the plan list, shows the policy list with
 * the current selection marked, and ends. Setup sends the selected plan id and ends once the reply
 * arrives; View starts no coroutine. OnExecute picks the coroutine and OnUpdate steps it once per
 * update, and both coroutines show the loading indicator around their API wait.
 */
namespace AreaBattle.Task {

	/// <summary>
	/// 防衛設定アクション
	/// </summary>
	public class ActionDefense : AreaBattleActionTask {

		/// <summary>
		/// 防衛動作
		/// </summary>
		public enum Type
		{
			/// <summary>
			/// 初期通信
			/// </summary>
			Load,
			/// <summary>
			/// 見るだけ
			/// </summary>
			View,
			/// <summary>
			/// 設定開始
			/// </summary>
			Setup,
		}
		/// <summary>
		/// 現在の動作
		/// </summary>
		public Type type;

		/// <summary>
		/// イテレータ
		/// </summary>
		private System.Collections.IEnumerator enumerator;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ActionDefense()
		{
		}

		/// <summary>
		/// 情報
		/// </summary>
		protected override string info {
			get {
				return "Defense" + type.ToString();
			}
		}

		/// <summary>
		/// 実行開始
		/// </summary>
		protected override void OnExecute()
		{
			base.OnExecute();
			if( type == Type.Load ) {
				this.enumerator = LoadDefense();
			}
			if( type == Type.Setup ) {
				this.enumerator = SelectDefense();
			}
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
		/// 防衛方針読み込み
		/// </summary>
		private System.Collections.IEnumerator LoadDefense()
		{
			Nordatro.SceneFront.TryShowLoading( true, true );

			// API通信
			Model.DefensePlanList defense = null;
			// This is polled each update, so if the callback never delivers a non-null list, the
			// task keeps waiting.
			ApiCall.GetDefensePlans( call => {
				defense = call;
			} );
			while( defense == null ) {
				yield return null;
			}

			// 画面初期化
			AreaBattleManager.Data.SetDefensePlans( defense );
			AreaBattleManager.UI.WorldMap.SetActive( false );
			AreaBattleManager.UI.AreaImage.SetActive( false );
			AreaBattleManager.UI.AreaTop.SetActive( false );
			AreaBattleManager.UI.DefensePolicy.SetActive( true );
			AreaBattleManager.Front.TopicPath.SetPath( "統一戦 防衛方針" );

			// リスト設定
			AreaBattleManager.UI.DefensePolicy.SetupList();
			AreaBattleManager.UI.DefensePolicy.SetCurrent( AreaBattleManager.Data.SelectDefenseId );

			Nordatro.SceneFront.TryShowLoading( false, true );
			Nordatro.SoundController.PlayBGM( Nordatro.Sound.BGM.Mission );

			// ヘッダー更新
			Nordatro.SingletonMonoBehaviour<Global.UI.Manager>.TryAction(
				manager => {
					manager.HeaderText.SetTips( Nordatro.Data.HeaderTips.PvpDefense );
				}
			);

			this.EndAction();
		}

		/// <summary>
		/// 防衛方針選択
		/// </summary>
		private System.Collections.IEnumerator SelectDefense()
		{
			Nordatro.SceneFront.TryShowLoading( true, true );

			bool isApi = true;
			int id = AreaBattleManager.Data.SelectDefenseId;
			// The callback's argument is ignored; only the callback's arrival clears isApi and
			// lets the loop end.
			ApiCall.UpdateDefensePlan( id, _ => {
				isApi = false;
			} );
			while( isApi ) {
				yield return null;
			}

			Nordatro.SceneFront.TryShowLoading( false, true );

			this.EndAction();
			yield break;
		}

	}

}
