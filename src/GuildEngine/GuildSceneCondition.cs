using UnityEngine;

namespace GuildEngine {
	/// <summary>
	/// Node canvas condition that succeeds only when a custom event arrives whose string equals the
	/// name of sendKey. OnCheck always returns false, so polling alone never lets it pass.
	/// </summary>
	[LegacyNodeCanvas.Category("Guild")]
	[LegacyNodeCanvas.Task.EventListener("OnCustomEvent")]
	public class GuildSceneCondition : LegacyNodeCanvas.ConditionTask {
		[SerializeField]
		public GuildSceneManager.SceneSendKey sendKey;

		/// <summary> メッセージに表示するメモ </summary>
		protected override string info {
			get { return "[" + this.sendKey.ToString() + "]"; }
		}

		protected override bool OnCheck () {
			return false;
		}

		public void OnCustomEvent (string receivedEvent) {
			if (receivedEvent == this.sendKey.ToString()) {
				this.YieldReturn(true);
			}
		}
	}
}
