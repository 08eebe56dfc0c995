/*
 * Condition that returns true only when the FSM is not already in Standby and the scene is neither
 * enabled nor loading.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Item.Task {
	[Category("Maken/Item")]
	public class ConditionStandby : ConditionTask {
		protected override string info {
			get {
				return "Active？";
			}
		}

		protected override bool OnCheck() {
			// すでにスタンバイ中なら何もしない
			if (ItemManager.State.IsStandby) {
				return false;
			}
			
			// シーン読み込み中、有効な時は何もしない
			if (ItemManager.Scene.IsEnable || ItemManager.Scene.IsLoad) {
				return false;
			}
			
			return true;
		}
	}
}
