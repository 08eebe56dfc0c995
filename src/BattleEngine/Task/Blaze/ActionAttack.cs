/*
 * Spends the main player's blaze cost before any motion starts. It plays the fighter's blaze
 * motion and checks every frame until the motion stops, then returns the fighter to the wait
 * motion and ends the task.
 */
using UnityEngine;
using System.Collections;
using LegacyNodeCanvas;

namespace BattleEngine.Task.Blaze
{
	public class ActionAttack : BlazeActionTask
	{
		protected override void OnExecute ()
		{
			StartCoroutine (BlazeMotion ());
		}

		IEnumerator BlazeMotion ()
		{
			Player player = BattleManager.Data.Players.MainPlayer;
			BattleManager.Data.Blaze.UseCount ((int)player.Data.Blaze.Cost);

			player.UIFighter.PlayBlaze (false);
			while (player.UIFighter.IsPlayingBlaze()) {
				yield return null;
			}

			player.UIFighter.PlayWait (false);

			EndAction ();
		}

	}
}
