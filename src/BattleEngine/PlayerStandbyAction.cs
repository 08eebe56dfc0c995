/*
 * Stops the fighter's motion on entry and sends the Move event once the scene reports the next
 * wave; OnStop does nothing.
 */
using UnityEngine;

namespace BattleEngine
{
	public class PlayerStandbyAction : PlayerActionTask
	{
		protected override string info
		{
			get { return "Standby"; }
		}
		protected override void OnExecute()
		{
			state.Player.UIFighter.Stop();
		}
		protected override void OnUpdate()
		{
			if (BattleManager.SceneState.IsNextWave)
			{
				SendEvent (PlayerSendKey.Move);
				return;
			}
		}

		protected override void OnStop()
		{
		}
	}
}
