/*
 * Restores normal game speed, undoing any timeout pause, then ends at once.
 */
using UnityEngine;
using LegacyNodeCanvas;

namespace BattleEngine.Task.Retire
{
	public class ActionStart : RetireActionTask
	{
		public ActionStart () {}

		protected override void OnExecute ()
		{
			Time.timeScale = 1.0f;
			EndAction();
		}
	}
}
