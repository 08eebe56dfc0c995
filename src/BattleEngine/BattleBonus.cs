/*
 * Shows up to one icon per bonus in a battle result and plays the bonus panel's animations. Setup
 * fills the images from ResultBattle.Bonuses. ShowBonus then sets the Animator's IsShow flag and
 * waits for the Show state to finish, and HideBonus clears the flag and waits for Idle.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace BattleEngine
{
	public class BattleBonus : MonoBehaviour
	{	
		[SerializeField] private Animator animator;
		[SerializeField] private Image[] bonuses;
		[SerializeField] private Sprite[] sprites;
		[SerializeField] private GameObject paginate;

		//================================================================================
		//表示
		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void Setup(ResultBattle result)
		{
			for (int i = 0; i < bonuses.Length; i++)
			{
				var image = bonuses[i];
				// Images past the bonus count are disabled, and bonuses past the image count are
				// not shown.
				if (i < result.Bonuses.Count)
				{
					var bonusId = result.Bonuses[i];
					image.enabled = true;
					// Bonus ids index the sprites from one, so id 1 uses sprites[0].
					image.sprite = sprites[bonusId - 1];
					image.SetNativeSize();
				}
				else
				{
					image.enabled = false;
				}
			}
		}

		public void PaginateEnable(bool value)
		{
			paginate.SetActive(value);
		}

		public IEnumerator ShowBonus()
		{
			animator.SetBool("IsShow", true);

			while (true)
			{
				var info = animator.GetCurrentAnimatorStateInfo(0);
				if (info.IsName("Show"))
				{
					if (1f <= info.normalizedTime)
						break;
				}

				yield return null;
			}
		}

		public IEnumerator HideBonus()
		{
			animator.SetBool("IsShow", false);

			while (true)
			{
				if (animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
					break;

				yield return null;
			}
		}
	}
}
