/*
 * Animates experience gain for one of three character slots, picked by the target's index into the
 * result UI's Character list. An active slot shows its experience, plays, and then waits while its
 * effect runs. An inactive slot ends on the first update.
 */
using UnityEngine;
using System.Collections;

namespace MissionEngine.Task.Result
{
	public class ActionJob : ResultActionTask
	{
		public Target target;
		
		private MissionEngine.UI.ResultJob resultJob;
		
		private IEnumerator enumerator;
		
		
		public enum Target
		{
			Fast,Second,Third
		}
		
		protected override string info
		{
			// Shows the index, so Third gives "Job [2]".
			get { return "Job [" + (int)target + "]"; }
		}
		
		protected override void OnExecute ()
		{
			resultJob = MissionScene.UIResult.Character[(int)target];
			
			if (resultJob.IsActive) {
				enumerator = UpdateExp();
			}
			else {
				enumerator = null;
			}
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
		
		private IEnumerator UpdateExp()
		{
			var show = resultJob.ShowExp();
			while (show.MoveNext()) { yield return null; }
			
			bool isPlaying = true;
			
			resultJob.Play(() => { isPlaying = false; });
			
			while (isPlaying) { yield return null; }
			
			// After Play's callback, also waits until the slot's effect has stopped.
			while (resultJob.IsEffect) { yield return null; }
		}
	}
}
