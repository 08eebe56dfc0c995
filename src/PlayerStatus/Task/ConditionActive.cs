/*
 * Passes only when the status screen is not active and the shared state is neither standby nor
 * closing.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;
using Manager = PlayerStatus.Manager;

namespace PlayerStatus.Task {
	/// <summary>
	/// 自分のステータス画面
	/// </summary>
	[Category ("Nordatro/PlayerStatus")]
	public class ConditionActive : ConditionTask {
		protected override string info { get { return "Active?"; } }

		protected override bool OnCheck () {
			if (Manager.State.IsStandby || Manager.State.IsClose) {
				return false;
			}
			return !Manager.IsActive;
		}
	}
}
