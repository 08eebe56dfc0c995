/*
 * Node condition that never passes on a plain check. It succeeds only when a custom event arrives
 * whose text equals the sendKey name, e.g. "Top" for SceneSendKey.Top.
 */
using UnityEngine;
using LegacyNodeCanvas;

namespace StatusEngine
{
	[Task.EventListener (new string[] { "OnCustomEvent" })]
	[Category ("Status")]
	public class StatusSceneCondition : ConditionTask {
		[SerializeField]public StatusSceneManager.SceneSendKey sendKey;

		protected override string info {
			get {
				return "[" + sendKey.ToString () +"]";
			}
		}

		protected override bool OnCheck ()
		{
			return false;
		}

		public void OnCustomEvent( string receivedEvent ) {
			if (receivedEvent == sendKey.ToString ()) {
				this.YieldReturn (true);
			}
		}
	}
}
