namespace MiniMissionEngine
{
	using UnityEngine;
	using LegacyNodeCanvas;

	/// <summary>
	/// ミニミッション受取り状態のカスタム情報通知監視
	/// </summary>
	[Category("MiniMission")]
	[Task.EventListener("OnCustomEvent")]
	public class MiniMissionSceneCondition : ConditionTask {
		[SerializeField]
		public MiniMissionSceneManager.SceneSendKey sendKey;

		/// <summary>
		/// 表示用の情報.
		/// </summary>
		protected override string info {
			// Shown in the graph as the key name in brackets.
			get { return "[" + this.sendKey.ToString() + "]"; }
		}

		/// <summary>
		/// Raises the check event.
		/// </summary>
		/// <returns><c>true</c>, if check was oned, <c>false</c> otherwise.</returns>
		protected override bool OnCheck() {
			// Never true on its own; the condition only passes through OnCustomEvent.
			return false;
		}

		/// <summary>
		/// イベントをうけとったときの処理.
		/// </summary>
		public void OnCustomEvent(string receivedEvent) {
			// Events are matched by enum name, so renaming a SceneSendKey member breaks its graph
			// transitions.
			if (receivedEvent == this.sendKey.ToString()) {
				this.YieldReturn(true);
			}
		}
	}
}
