/*
 * Shows a large weapon-girl image: Setup picks the damaged or standing texture by weapon_id
 * depending on IsBreak and resizes to it, and ShowGirl raises IsShow and ends when Show has played
 * through.
 */
namespace MissionEngine.UI
{
	using System.Collections;
	using Model;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// カットイン・女子
	/// </summary>
	public class CutinGirl : MonoBehaviour
	{
		[SerializeField]
		private Animator animator;
		[SerializeField]
		private RawImage image;

		public void SetActive(bool value)
		{
			base.gameObject.SetActive(value);
		}

		/// <summary>
		/// セットアップ
		/// </summary>
		/// <param name="userWeapon">User weapon.</param>
		public void Setup(UserWeapon userWeapon)
		{
			if (userWeapon.IsBreak())
			{
				this.image.texture = MissionScene.Asset.WeaponDamageLL(userWeapon.weapon_id);
			}
			else
			{
				this.image.texture = MissionScene.Asset.WeaponStandLL(userWeapon.weapon_id);
			}
			this.image.SetNativeSize();
		}

		/// <summary>
		/// 演出開始
		/// </summary>
		public IEnumerator ShowGirl()
		{
			this.animator.SetBool("IsShow", true);

			while (true)
			{
				AnimatorStateInfo info = this.animator.GetCurrentAnimatorStateInfo(0);
				// The state name is checked so a previous state already at normalizedTime 1 does
				// not end the wait before Show begins.
				if (info.IsName("Show") && 1f <= info.normalizedTime)
				{
					break;
				}

				yield return null;
			}
		}
	}
}
