/*
 * Plays the defeat sound effect and ends at once, without waiting for the sound to finish.
 */
using UnityEngine;
using Nordatro;
using Sound = Nordatro.Sound;
using LegacyNodeCanvas;

namespace BattleEngine.Task.Defeat
{
	public class ActionSound : DefeatActionTask
	{
		protected override void OnExecute ()
		{
			SoundController.PlaySE (Sound.SE.Defeat);

			EndAction ();
		}

	}
}
