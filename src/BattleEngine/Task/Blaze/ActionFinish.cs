/*
 * Sends the BlazeFinish event to the main player's state and ends at once.
 */
using UnityEngine;
using LegacyNodeCanvas;

namespace BattleEngine.Task.Blaze
{
	public class ActionFinish : BlazeActionTask
	{
		protected override void OnExecute ()
		{
			Player player = BattleManager.Data.Players.MainPlayer;
			player.State.SendEvent (PlayerSendKey.BlazeFinish);

			EndAction ();
		}

	}
}
