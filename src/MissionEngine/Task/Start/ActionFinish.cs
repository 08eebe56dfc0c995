/*
 * Tears down the start screen. It shows loading, fades the receiver, hides the effect, clears
 * mission data and list views, and hides the deck panel. The action ends once the asset unload has
 * finished.
 */
using Nordatro;

using UnityEngine;
using System.Collections;

namespace MissionEngine.Task.Start
{
	public class ActionFinish : StartActionTask
	{
		private IEnumerator enumerator;
		
		
		protected override void OnExecute ()
		{
			enumerator = Finish();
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
    	
		private IEnumerator Finish()
		{
			SceneFront.TryShowLoading(true, true);
			
			// This tween has no callback and is not awaited.
			MissionScene.UI.Receiver.TweenAlpha(1f, 0f, null);
			
			MissionScene.UIEffect.SetActive(false);
			
			MissionScene.Data.Clear();
			
			MissionScene.UI.Mission.DestroyScrollView();
			MissionScene.UI.Deck.DestroyScrollView();
			
			MissionScene.UI.Deck.SetActive(false);
			
			var unload = MissionScene.Asset.Unload();
			while (unload.MoveNext()) { yield return null; }
			
		}
	}
}
