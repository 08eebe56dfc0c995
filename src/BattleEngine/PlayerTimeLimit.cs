/*
 * Forces the fighter into its wait motion, then, once the fight scene is active, sends a main
 * player to Wait and ends the action for a sub player.
 */
using UnityEngine;

namespace BattleEngine
{
	public class PlayerTimeLimit : PlayerActionTask
	{
		protected override string info
		{
			get { return "TimeLimit"; }
		}
		protected override void OnExecute()
		{
			state.Player.UIFighter.ForceWait();
		}
		protected override void OnUpdate()
		{
			if (BattleManager.SceneState.IsFight)
			{	// この時点ではIsNextWaveが効かないので、IsFightを条件にしている
				if (state.Player.Data.Roll.IsMain())
					SendEvent(PlayerSendKey.Wait);
				else
					EndAction();
			}
		}
	}
}
