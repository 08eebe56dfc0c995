/*
 * Plays the cutscene for a bombed weapon. Setup chooses the damage or stand texture by isBreak and
 * the status icon by type; CallVoice starts the weapon voice; ShowBombed runs the Show animation
 * once and then waits for that voice. The voice handle is cleared by the voice's end callback or
 * by SetActive, which stops it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Nordatro;

namespace BattleEngine.UI
{
	public class CutsceneBombed : MonoBehaviour
	{
		[SerializeField]
		Animator animator = null;

		[SerializeField]
		RawImage girl = null;

		[SerializeField]
		Image statusIcon = null;

		[SerializeField, Space(10)]
		Sprite damageSmall = null;

		[SerializeField]
		Sprite damageLarge = null;

		ISoundPlayer sound;

		int weaponId;

		public bool IsActive { get { return gameObject.activeSelf; } }

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
			if (sound != null)
			{
				sound.Stop();
				sound = null;
			}
		}

		public void Setup(int weaponId, bool isBreak, BombedType type)
		{
			this.weaponId = weaponId;
			if (isBreak)
			{
				girl.texture = BattleManager.Asset.WeaponDamageLL(weaponId);
			}
			else
			{
				girl.texture = BattleManager.Asset.WeaponStandLL(weaponId);
			}
			girl.SetNativeSize();

			// Any other type keeps the sprite from the previous Setup.
			switch (type)
			{
				case BombedType.DamageSmall:
					statusIcon.sprite = damageSmall;
					break;
				case BombedType.DamageLarge:
					statusIcon.sprite = damageLarge;
					break;
			}
			statusIcon.SetNativeSize();
		}

		public void CallVoice()
		{
			sound = WeaponVoice.PlayOverlap(weaponId, 20, false, null, _ => sound = null);
		}

		public IEnumerator ShowBombed()
		{
			animator.SetBool("IsShow", true);

			while (true)
			{
				var info = animator.GetCurrentAnimatorStateInfo(0);
				// Checking the state name avoids finishing early on the state shown before the
				// transition; normalizedTime of 1 means one full play.
				if (info.IsName("Show") && 1.0f <= info.normalizedTime)
				{
					break;
				}
				yield return null;
			}

			animator.SetBool("IsShow", false);

			// Finishes only once the voice from CallVoice has ended, or at once if none is playing.
			while (sound != null)
			{
				yield return null;
			}
		}
	}
}
