/*
 * Sets up the mission start effect: Setup hides every girl and partner slot, then for each deck
 * position fills girls[i] with the weapon's damaged or standing medium image and partners[i] with
 * the partner's standing image, and prepares the Brilliantly effects. ShowBrilliantly and
 * ClearBrilliantly pass through to that Brilliantly, and ShowEffect raises IsShow and ends once
 * Show has played through.
 */
namespace MissionEngine.UI
{
	using System.Collections;
	using Model;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// ミッション開始エフェクト
	/// </summary>
	public class StartMission : MonoBehaviour
	{
		[SerializeField]
		private Animator animator;
		[SerializeField]
		private Brilliantly brilliantly;
		[SerializeField]
		private RawImage[] partners;
		[SerializeField]
		private RawImage[] girls;

		public void SetActive(bool value)
		{
			base.gameObject.SetActive(value);
		}

		/// <summary>
		/// セットアップ
		/// </summary>
		public void Setup(UserDeck deck)
		{
			// アセットクリア
			foreach (RawImage girl in this.girls)
			{
				girl.texture = null;
				girl.enabled = false;
			}
			// Every slot is cleared first, so slots beyond the deck size stay hidden.
			foreach (RawImage partner in this.partners)
			{
				partner.texture = null;
				partner.enabled = false;
			}

			// アセット読込
			for (int i = 0; i < deck.user_weapons.Length; i++)
			{
				UserWeapon userWeapon = deck.user_weapons[i];
				// Partners are read with the weapon index, so user_partners, girls and partners
				// each need at least as many entries as user_weapons.
				UserPartner userPartner = deck.user_partners[i];

				RawImage image = this.girls[i];
				RawImage partner = this.partners[i];

				image.enabled = true;
				if (userWeapon.IsBreak())
				{
					image.texture = MissionScene.Asset.WeaponDamageM(userWeapon.weapon_id);
				}
				else
				{
					image.texture = MissionScene.Asset.WeaponStandM(userWeapon.weapon_id);
				}
				image.SetNativeSize();

				partner.enabled = true;
				partner.texture = MissionScene.Asset.PartnerStand(userPartner.partner.texture_id);
				partner.SetNativeSize();
			}

			this.brilliantly.Setup();
		}

		/// <summary>
		/// 輝き表示
		/// </summary>
		/// <param name="num">Number.</param>
		public void ShowBrilliantly(int num)
		{
			this.brilliantly.ShowEffect(num);
		}

		/// <summary>
		/// 輝きクリア
		/// </summary>
		public void ClearBrilliantly()
		{
			this.brilliantly.Clear();
		}

		/// <summary>
		/// 演出開始
		/// </summary>
		public IEnumerator ShowEffect()
		{
			this.animator.SetBool("IsShow", true);

			while (true)
			{
				AnimatorStateInfo info = this.animator.GetCurrentAnimatorStateInfo(0);
				if (info.IsName("Show") && 1f <= info.normalizedTime)
				{
					break;
				}

				yield return null;
			}
		}
	}
}
