/*
 * Checks each frame until the PlayerState has a Player assigned, then ends.
 */
using UnityEngine;

namespace BattleEngine
{
	public class PlayerSetupAction : PlayerActionTask
	{
		protected override string info
		{
			get { return "Setup"; }
		}
		protected override void OnUpdate()
		{
			if (state.Player != null)
			{
				EndAction();
			}
		}
	}
}
