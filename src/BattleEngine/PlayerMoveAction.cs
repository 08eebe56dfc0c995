/*
 * Idles until the fight scene is active, then sends a main player to the Wait state by event and
 * ends the action for a sub player.
 */
using UnityEngine;

namespace BattleEngine
{
	/// <summary>
	/// 次ウェーブまで待つ
	/// </summary>
	public class PlayerMoveAction : PlayerActionTask
	{
		protected override string info
		{
			get { return "Move"; }
		}
		protected override void OnExecute()
		{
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
