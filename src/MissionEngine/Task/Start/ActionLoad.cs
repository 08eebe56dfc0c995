/*
 * Finds the user deck whose sequence equals state.DeckSeq and steps state.LoadStartAction for it
 * once per frame, ending the action when that load finishes.
 */
using Nordatro;

using System.Collections;
using System.Collections.Generic;

namespace MissionEngine.Task.Start
{
	public class ActionLoad : StartActionTask
	{
		private IEnumerator enumerator;
		
		
		protected override void OnExecute ()
		{
			enumerator = StartLoad();
		}
		
		
		protected override void OnUpdate ()
		{
			if (enumerator != null) {
				if (!enumerator.MoveNext()) {
					enumerator = null;
				}
			}
			
			if (enumerator == null) { EndAction(); }
		}
		
		private IEnumerator StartLoad()
		{
			// Find returns null when no deck has that sequence, and that null is passed on as is.
			var deck = MissionScene.Data.UserDecks.Find(d => d.sequence == state.DeckSeq);
			
			var load = state.LoadStartAction(deck);
			while (load.MoveNext()) { yield return null; }
		}
	}
}
