/*
 * Starts the player's wait period through its Wait data, passing the player itself, and ends at
 * once.
 */
using UnityEngine;
using UnityTimer = UnityEngine.Timer;

namespace BattleEngine
{
	public class PlayerTerminationAction : PlayerActionTask
	{
		protected override string info
		{
			get { return "Termination"; }
		}
		protected override void OnExecute()
		{
			state.Player.Data.Wait.Begin (state.Player);
			EndAction();
		}
	}
}
