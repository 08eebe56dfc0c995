/*
 * Plays the blaze effect by stepping BlazeEffect.PlayEffect by hand from OnUpdate instead of as a
 * Unity coroutine. The task ends on the first update in which the sequence is finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BattleEngine.UI;
using LegacyNodeCanvas;

namespace BattleEngine.Task.Blaze
{
	public class ActionEffect : BlazeActionTask
	{
		private IEnumerator blazeEffect;


		protected override void OnExecute ()
		{
			blazeEffect = BlazeEffect ();
		}


		protected override void OnUpdate ()
		{
			if (blazeEffect != null) {
				// Each update advances the inner effect by one step. The wrapper yields null
				// whatever the inner effect yields, so a wait instruction from it is not honoured.
				if (!blazeEffect.MoveNext ()) {
					blazeEffect = null;
				}
			}

			if (blazeEffect == null) {
				EndAction ();
			}
		}


		IEnumerator BlazeEffect ()
		{
			Player player = BattleManager.Data.Players.MainPlayer;

			BlazeEffect blaze = BattleManager.UI.Root.Battle.BlazeEffect;
			IEnumerator effect = blaze.PlayEffect (player);

			while (effect.MoveNext ()) {
				yield return null;
			}
		}

	}
}
