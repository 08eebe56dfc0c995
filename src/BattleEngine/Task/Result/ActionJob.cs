/*
 * Plays the experience gain of one character slot on the result screen, selected by target as
 * index 0, 1 or 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BattleEngine.UI;

namespace BattleEngine.Task.Result
{
	public class ActionJob : ResultActionTask
	{
		public enum Target
		{
			Fast,
			Second,
			Third,
		}
		public Target target;
		protected override string info { get { return "Job [" + (int)target + "]"; } }

		private IEnumerator	enumerator = null;
		private ResultJob	resultJob;

		protected override void OnExecute()
		{
			resultJob = BattleManager.UI.Root.Battle.Result.Character[ (int)target ];
			// An inactive slot gets no coroutine, so the task ends on the first update without
			// animating.
			if( resultJob.IsActive ){ enumerator = UpdateExp(); }
			else					{ enumerator = null;        }
		}

		protected override void OnUpdate()
		{
			if( enumerator != null && enumerator.MoveNext() == false ){ enumerator = null; }

			if( enumerator == null ){ EndAction(); }
		}

		private IEnumerator UpdateExp()
		{
			var show = resultJob.ShowExp();
			while( show.MoveNext() ){ yield return null; }

			// Waits first for the Play callback and then for IsEffect to drop, so effects started
			// at the end of the gain still finish.
			bool isPlaying = true;
			resultJob.Play( () => isPlaying = false );
			while( isPlaying ) { yield return null; }
			while( resultJob.IsEffect ) { yield return null; }
		}
	}
}
