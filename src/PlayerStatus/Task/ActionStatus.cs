/*
 * Idle task for the open status screen. OnExecute does nothing and the action never ends itself,
 * so it runs until the graph leaves it.
 */
using NodeCanvas.Framework;
using UnityEngine;
using Manager = PlayerStatus.Manager;

namespace PlayerStatus.Task {
	/// <summary>
	/// UIの状態
	/// </summary>
	public class ActionStatus : StatusActionTask {
		protected override string info { get { return "Status"; } }

		protected override void OnExecute () {}
	}
}
