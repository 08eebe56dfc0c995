using Nordatro;
using LegacyNodeCanvas;
using UnityEngine;

namespace MultiQuestEngine
{
	/// <summary>
	/// MultiQuestシーンの条件.
	/// </summary>
	[Task.EventListener ("OnCustomEvent")]
	[Category ("MultiQuest")]
	public class MultiQuestSceneCondition : ConditionTask
	{
		/// <summary>
		/// 送信キー.
		/// </summary>
		[SerializeField]
		public MultiQuestSceneManager.SceneSendKey sendKey;

		/// <summary>
		/// 付加情報.
		/// </summary>
		/// <value>The string.</value>
		protected override string info {
			get {
				// Shown in the graph editor so each condition node displays the key it waits for.
				return "[" + this.sendKey.ToString () + "]";
			}
		}

		/// <summary>
		/// 条件の確認.
		/// </summary>
		protected override bool OnCheck () {
			// Never true by polling; the condition passes only when a matching custom event
			// arrives.
			return false;
		}
	
		/// <summary>
		/// カスタムイベント.
		/// </summary>
		/// <param name="receivedEvent">Received event.</param>
		public void OnCustomEvent (string receivedEvent) {
			// Events are compared by enum name, so renaming a SceneSendKey member breaks any graph
			// transition that uses the old name.
			if (receivedEvent == this.sendKey.ToString ()) {
				YieldReturn (true);
			}
		}
	}
}
