/*
 * Plays a sound and spawns a bar effect at this object's position.
 */
using UnityEngine;
using Nordatro;
using Sound = Nordatro.Sound;

namespace LoginBonus.UI
{
	public class ChibiRidy : MonoBehaviour {
		public void JumpEffect() {
			SoundController.PlaySE(Sound.SE.FallinLove);
			LoginBonusManager.UI.Bar.SpawnEffect(transform.position);
		}
	}
}
