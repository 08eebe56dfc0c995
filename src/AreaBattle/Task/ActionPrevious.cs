using UnityEngine;

/// <summary>
/// 戻りアクション
/// </summary>
namespace AreaBattle.Task {
	/// <summary>
	/// Sets where the FSM returns to on the next back step; None leaves the current target as it
	/// is.
	/// </summary>
	public class ActionPrevious : AreaBattleActionTask {

		/// <summary>
		/// 戻り位置
		/// </summary>
		public EventKey previous;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ActionPrevious()
		{
		}

		/// <summary>
		/// 情報
		/// </summary>
		protected override string info {
			get {
				return "-> " + this.previous;
			}
		}

		/// <summary>
		/// 実行開始
		/// </summary>
		protected override void OnExecute()
		{
			if( this.previous != EventKey.None ) {
				AreaBattleManager.FSM.SetPreviousKey( this.previous );
			}
			this.EndAction();
		}

	}

}
