/*
 * A condition that holds only while the blacksmith state is not standby and the scene is neither
 * enabled nor loading.
 */
using ParadoxNotion.Design;
using NodeCanvas.Framework;

namespace Blacksmith.Task {
	//! 標準状態
	public class ConditionStandby : BlacksmithConditionTask {
		//! Inspector表示用
		protected override string info {
			get { return "Active？"; }
		}

		//! 主処理
		protected override bool OnCheck() {
			if ( BlacksmithManager.State.IsStandby ) return false;
			if ( BlacksmithManager.Scene.IsEnable ) return false;
			if ( BlacksmithManager.Scene.IsLoad   ) return false;
			return true;
		}
	}
}
