/*
 * Sets up the return-home effect: Setup clears every girl slot, then fills one slot per deck
 * weapon with its damaged or standing medium image and prepares the Brilliantly effects.
 * ShowBrilliantly and ClearBrilliantly pass through to that Brilliantly, and ShowEffect raises
 * IsShow and ends when Show has played through.
 */
namespace MissionEngine.UI
{
	using System.Collections;
	using Model;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// 撤退エフェクト
	/// </summary>
	public class ReturnHome : MonoBehaviour
	{
		[SerializeField]
		private Animator animator;
		[SerializeField]
		private Brilliantly brilliantly;
		[SerializeField]
		private RawImage[] girls;

		public void SetActive(bool value)
		{
			base.gameObject.SetActive(value);
		}

		/// <summary>
		/// セットアップ
		/// </summary>
		/// <param name="deck">Deck.</param>
		public void Setup(UserDeck deck)
		{
			// アセットクリア
			foreach (RawImage girl in this.girls)
			{
				// All slots are emptied and hidden first, so slots past the deck's weapon count
				// stay blank.
				girl.texture = null;
				girl.enabled = false;
			}

			// アセット読込
			for (int i = 0; i < deck.user_weapons.Length; i++)
			{
				UserWeapon userWeapon = deck.user_weapons[i];
				// Slot i matches weapon i, so girls needs at least as many entries as
				// user_weapons.
				RawImage image = this.girls[i];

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
