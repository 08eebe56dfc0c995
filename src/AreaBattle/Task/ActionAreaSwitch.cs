/// <summary>
/// エリア変更アクション
/// </summary>
namespace AreaBattle.Task {

	/// <summary>
	/// Which coroutine runs is set by the type field. OnExecute creates the matching coroutine, and
	/// OnUpdate advances it one step per update until it ends.
	/// </summary>
	public class ActionAreaSwitch : AreaBattleActionTask {

		/// <summary>
		/// エリア変更動作
		/// </summary>
		public enum Type
		{
			/// <summary>
			/// 見るだけ
			/// </summary>
			View,
			/// <summary>
			/// エリア選択
			/// </summary>
			Switch,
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
		public ActionAreaSwitch()
		{
		}

		/// <summary>
		/// 情報
		/// </summary>
		protected override string info {
			get {
				// Yields "RankAreaView" or "RankAreaSwitch".
				return "RankArea" + type.ToString();
			}
		}

		/// <summary>
		/// 実行開始
		/// </summary>
		protected override void OnExecute()
		{
			if( type == Type.View ) {
				this.enumerator = LoadArea();
			}
			if( type == Type.Switch ) {
				this.enumerator = SwitchArea();
			}
		}

		/// <summary>
		/// 実行中
		/// </summary>
		protected override void OnUpdate()
		{
			if( this.enumerator != null ) {
				// MoveNext returning false means the coroutine reached its end, so the reference
				// is dropped and stepping stops.
				if( this.enumerator.MoveNext() == false ) {
					this.enumerator = null;
				}
			}
		}



		/// <summary>
		/// エリア変更エリア読み込み
		/// </summary>
		private System.Collections.IEnumerator LoadArea()
		{
			Nordatro.SceneFront.TryShowLoading( true, true );

			// API通信
			Model.Area[] areas = null;
			// The callback fills areas, and the loop below polls it once per update. If the
			// callback never runs or delivers null, the task keeps waiting.
			ApiCall.GetBattleAreas( call => {
				areas = call.areas;
			} );
			while( areas == null ) {
				yield return null;
			}

			// バナーアセット読み込み
			var load = AreaBattleManager.Asset.LoadAreaBanner( areas );
			// Banner loading is an enumerator of its own, stepped here one update at a time inside
			// this task's coroutine.
			while( load.MoveNext() ) {
				yield return null;
			}

			// Areas are stored only after their banners have loaded, so SetupList below runs with
			// both in place.
			AreaBattleManager.Data.Areas = areas;
			Nordatro.SceneFront.TryShowLoading( false, true );

			// 画面初期化
			AreaBattleManager.UI.AreaTop.SetActive( false );
			AreaBattleManager.UI.AreaRanking.SetActive( false );
			AreaBattleManager.UI.AreaImage.SetActive( false );
			AreaBattleManager.Front.TopicPath.SetPath( "エリア変更" );
			AreaBattleManager.UI.WorldMap.SetBlur( false );
			AreaBattleManager.UI.AreaMove.SetActive( true );
			AreaBattleManager.UI.AreaMove.SetupList();

			// ヘッダー更新
			Nordatro.SingletonMonoBehaviour<Global.UI.Manager>.TryAction(
				manager => {
					manager.HeaderText.SetTips( Nordatro.Data.HeaderTips.PvpAreaSwitch );
				}
			);
		}

		/// <summary>
		/// エリア変更選択
		/// </summary>
		private System.Collections.IEnumerator SwitchArea()
		{
			// Completes within the first MoveNext. It clears the cached area rank, points the
			// ranking at SelectAreaId, ends the action and stops.
			AreaBattleManager.Data.ClearAreaRank();

			int nextId = AreaBattleManager.Data.SelectAreaId;
			AreaBattleManager.Data.SetRankingArea( nextId );

			this.EndAction();
			yield break;
		}

	}

}
