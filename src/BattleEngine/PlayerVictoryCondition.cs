/*
 * Passes once the scene reaches the result phase, but never after the PlayerState reports victory.
 */
using UnityEngine;

namespace BattleEngine
{
	public class PlayerVictoryCondition : PlayerConditionTask
	{
		protected override string info
		{
			get { return "Victory?"; }
		}
		protected override bool OnCheck() {
			if (state.IsVictory)
				return false;
			
			return BattleManager.SceneState.IsResult;
		}
	}
}
