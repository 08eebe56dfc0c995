/*
 * Plays the start sound and the start-mission effect, which OnUpdate steps once per frame, and the
 * action ends when ShowEffect completes.
 */
using Nordatro;

using System.Collections;

namespace MissionEngine.Task.Start
{
	public class ActionEffect : StartActionTask
	{
		private IEnumerator enumerator;
		
		
		protected override void OnExecute ()
		{
			enumerator = Effect();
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
		
		private IEnumerator Effect()
		{
			// The sound starts on the first update, together with the effect.
			SoundController.PlaySE(Nordatro.Sound.SE.Ensei);
			
			var show = MissionScene.UIEffect.StartMission.ShowEffect();
			while (show.MoveNext()) { yield return null; }
			
			EndAction();
		}
	}
}
