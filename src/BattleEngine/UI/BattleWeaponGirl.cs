/*
 * Shows one player's weapon portrait and runs its blaze and finish animations. Setup stores the
 * weapon id, picks the damaged or standing texture by the weapon's break flag, and resets both
 * Animator flags. Each In coroutine sets its flag and ends once its state reaches normalized time
 * 1. Each Out coroutine clears the flag and ends as soon as Hide is entered, without waiting for
 * it to play.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BattleEngine.UI
{
	public class BattleWeaponGirl : MonoBehaviour
	{
		[SerializeField] RawImage image;
		[SerializeField] Animator animator;
		
		private int weaponId;
		
		public void SetActive(bool value) { gameObject.SetActive(value); }
		
		public void Setup(Player player)
		{
			SetActive(true);
			weaponId = (int)player.Data.Weapon.Data.WeaponId;
			ChangeTexture(player.Data.Weapon.Data.IsBreak);
			animator.SetBool("ShowBlaze", false);
			animator.SetBool("ShowFinish", false);
		}

		/// <summary>
		/// Uses the weaponId stored by Setup, so Setup must run first. The break flag chooses the
		/// damaged texture over the standing one.
		/// </summary>
		public void ChangeTexture(bool isBreak)
		{
			if(isBreak)
			{
				image.texture = (Texture)BattleManager.Asset.WeaponDamageLL(weaponId);
			}
			else
			{
				image.texture = (Texture)BattleManager.Asset.WeaponStandLL(weaponId);
			}
			image.SetNativeSize();
		}
		
		public void Clear()
		{
			image.texture = null;
			SetActive(false);
		}
		
		public System.Collections.IEnumerator BlazeIn()
		{
			animator.SetBool("ShowBlaze", true);
			while(true)
			{
				var info = animator.GetCurrentAnimatorStateInfo(0);
				if(info.IsName("BlazeIn") && 1f <= info.normalizedTime) { break; }
				yield return null;
			}
		}
		public System.Collections.IEnumerator BlazeOut()
		{
			animator.SetBool("ShowBlaze", false);
			while(true)
			{
				var info = animator.GetCurrentAnimatorStateInfo(0);
				if(info.IsName("Hide")) { break; }
				yield return null;
			}
		}

		public System.Collections.IEnumerator FinishIn()
		{
			animator.SetBool("ShowFinish", true);
			while(true)
			{
				var info = animator.GetCurrentAnimatorStateInfo(0);
				if(info.IsName("FinishIn") && 1f <= info.normalizedTime) { break; }
				yield return null;
			}
		}
		public System.Collections.IEnumerator FinishOut()
		{
			animator.SetBool("ShowFinish", false);
			while(true)
			{
				var info = animator.GetCurrentAnimatorStateInfo(0);
				if(info.IsName("Hide")) { break; }
				yield return null;
			}
		}
	}
}
