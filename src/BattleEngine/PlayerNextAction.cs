/*
 * Plays the end-of-wave sequence: it moves the partner button out of the main slot, waits for the
 * next wave, plays a voice line and the victory motion, and ends once both finish. OnExecute
 * creates the coroutine and OnUpdate steps it once per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityTimer = UnityEngine.Timer;
using Nordatro;

namespace BattleEngine
{
	public class PlayerNextAction : PlayerActionTask
	{
		private IEnumerator playerNext;
		protected override string info
		{
			get { return "Next"; }
		}
		protected override void OnExecute()
		{
			playerNext = PlayerNext();
		}
		protected override void OnUpdate()
		{
			if (playerNext != null)
			{
				if (!playerNext.MoveNext())
				{
					playerNext = null;
					EndAction();
				}
			}
		}
		private IEnumerator PlayerNext()
		{
            state.Player.UIPartner.MoveMain(false);
            while (!BattleManager.SceneState.IsNextWave)
				yield return null;

            bool isSound = true;
            int weaponId = (int)state.Player.Data.Weapon.Data.WeaponId;
            int soundId = 24;
            // The completion callback clears isSound, so the loop below waits for whichever of the
            // voice and the victory motion ends last.
            WeaponVoice.Play(weaponId, soundId, false, 0, null, _ => isSound = false);

			state.Player.UIFighter.PlayVictory(false);

			while (isSound || state.Player.UIFighter.IsPlayingVictory())
				yield return null;
		}
	}
}
