/*
 * Plays the defeat result animation by stepping ShowDefeat once per OnUpdate, and ends the task on
 * the update in which the animation finishes. Values yielded by ShowDefeat are dropped, so each
 * step takes exactly one update.
 */
using UnityEngine;
using LegacyNodeCanvas;
using System.Collections;

namespace BattleEngine.Task.Defeat
{
	public class ActionEffect : DefeatActionTask
	{
		private IEnumerator enumerator;

		protected override void OnExecute ()
		{
		    enumerator = DefeatEffect();
		}


		protected override void OnUpdate ()
		{
			if (enumerator != null) {
				if (!enumerator.MoveNext ()) {
					enumerator = null;
				}
			}

			if (enumerator == null) {
				EndAction ();
			}
		}


		IEnumerator DefeatEffect ()
		{
			IEnumerator show = BattleManager.UI.Root.Battle.Result.Defeat.ShowDefeat ();
			while (show.MoveNext ()) {
				yield return null;
			}
		}
	}
}
